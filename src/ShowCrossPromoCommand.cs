using UnityEngine;
using Branono;
using strange.extensions.command.impl;


public class ShowCrossPromoCommand : Command
{
	public ShowCrossPromoCommand() {}
	
	/// <summary>
	/// Shows whatever LoadCrossPromoCommand loaded earlier.
	/// </summary>
	public override void Execute() {
		Debug.Log("ShowCrossPromoCommand :: Execute");
		ServiceLocator.Instance.MoPub.ShowCrossPromo();
	}
}
