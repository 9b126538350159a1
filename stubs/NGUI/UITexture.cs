// Stand-in for NGUI's UITexture: holds its material and shader; draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
	public Material material;
	public Shader shader;
}
