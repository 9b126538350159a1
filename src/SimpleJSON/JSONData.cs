/*
 * Holds one JSON leaf value as a string. The typed constructors store the value through the base
 * class's As setters, and Serialize writes it in binary under the first type tag whose text
 * reproduces the stored string.
 */
using UnityEngine;
using System.IO;
namespace SimpleJSON
{
	public class JSONData : JSONNode
{
		#region Initialize & Deserialize

	private string m_Data;

	public JSONData(string aData)
	{
		m_Data = aData;
	}
	public JSONData(float aData)
	{
		AsFloat = aData;
	}
	public JSONData(double aData)
	{
		AsDouble = aData;
	}
	public JSONData(bool aData)
	{
		AsBool = aData;
	}
	public JSONData(int aData)
	{
		AsInt = aData;
	}

		#endregion

		#region Properties

	public override string Value
	{
		get { return m_Data; }
		set { m_Data = value; }
	}

		#endregion Properties

		#region Overrides

	public override string ToString()
	{
		// Both overloads quote and escape the text and ignore the prefix, so a leaf prints the
		// same at any depth.
		return "\"" + JSONNode.Escape(m_Data) + "\"";
	}
	public override string ToString(string aPrefix)
	{
		return "\"" + JSONNode.Escape(m_Data) + "\"";
	}

		#endregion Overrides

		#region Serialization

	public override void Serialize(System.IO.BinaryWriter aWriter)
	{
		// The types are tried in order: int, float, double, then bool. For each, the value is read
		// as that type and written back into a scratch node through the same setter. The tag is
		// chosen only if the resulting text equals this node's text exactly; if none matches, the
		// raw string is written under the Value tag.
		var scratch = new JSONData("");

		scratch.AsInt = AsInt;
		if (scratch.m_Data == this.m_Data)
		{
			aWriter.Write((byte)JSONBinaryTag.IntValue);
			aWriter.Write(AsInt);
			return;
		}
		scratch.AsFloat = AsFloat;
		if (scratch.m_Data == this.m_Data)
		{
			aWriter.Write((byte)JSONBinaryTag.FloatValue);
			aWriter.Write(AsFloat);
			return;
		}
		scratch.AsDouble = AsDouble;
		if (scratch.m_Data == this.m_Data)
		{
			aWriter.Write((byte)JSONBinaryTag.DoubleValue);
			aWriter.Write(AsDouble);
			return;
		}

		scratch.AsBool = AsBool;
		if (scratch.m_Data == this.m_Data)
		{
			aWriter.Write((byte)JSONBinaryTag.BoolValue);
			aWriter.Write(AsBool);
			return;
		}
		aWriter.Write((byte)JSONBinaryTag.Value);
		aWriter.Write(m_Data);
	}

		#endregion Serialization
}
}
