/*
 * Holds hover vehicle definitions for XML: Hover is one entry and HovCollection is the
 * HovCollection root with a Hovers array of Hover elements. Runtime assets are excluded from the
 * XML. HoverList is a separate plain record of one owned car, filled in by Construct.
 */
using UnityEngine;

[System.Serializable]
public class Hover
{	
	/// <summary>
	/// Runtime-only asset reference, never written or read by the XmlSerializer.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]
	public GameObject prefab;	
			
	[System.Xml.Serialization.XmlElement("HoverName")]
	public string HoverName {get; set;}
	[System.Xml.Serialization.XmlElement("RotationSpeed")]	
	public float RotationSpeed {get; set;}
	[System.Xml.Serialization.XmlElement("SpeedUp")]	
	public float SpeedUp {get; set;}	
	[System.Xml.Serialization.XmlElement("SpeedDown")]	
	public float SpeedDown {get; set;}	
	[System.Xml.Serialization.XmlElement("MovForce")]	
	public float MovForce {get; set;}	
	[System.Xml.Serialization.XmlElement("MaxSpeed")]	
	public float MaxSpeed {get; set;}	
	[System.Xml.Serialization.XmlElement("Lvl")]	
	public int Lvl {get; set;}	
	[System.Xml.Serialization.XmlElement("Price")]	
	public int Price {get; set;}	
	[System.Xml.Serialization.XmlElement("PriceCredit")]	
	public int PriceCredit {get; set;}
	
	/// <summary>
	/// Allocated per instance as a 3 by 9 grid and excluded from XML.
	/// </summary>
	[System.Xml.Serialization.XmlIgnore]	
	public Mesh[,] meshes = new Mesh[3, 9];	
	
	[System.Xml.Serialization.XmlIgnore]	
	public 	Texture[] texture = new Texture[4];
	[System.Xml.Serialization.XmlIgnore]	
	public	Texture[] texture_mask = new Texture[4];
	
}

[System.Serializable]
[System.Xml.Serialization.XmlRoot("HovCollection")]
public class HovCollection
{	
	[System.Xml.Serialization.XmlArray("Hovers"),System.Xml.Serialization.XmlArrayItem("Hover")]
	public Hover[] Hover {get; set;}
}


public class HoverList
{	
	public int Car_Uid {get; set;}
	public int CarId {get; set;}
	public Color
		Col {get; set;}
	public int[]
		Dam {get; set;}
	public int
		Nitro {get; set;}
	public int
		Diagn {get; set;}
	public float
	Bonus {get; set;}
	/// <summary>
	/// Dam keeps the caller's array reference, so later changes to it show here.
	/// </summary>
	public void Construct(int uid, int cid, Color col, int[] dam, int nitr, int diagn, float bon)
	{
		Car_Uid = uid;
		CarId = cid;
		Col = col;
		Dam = dam;
		Nitro = nitr;
		Diagn = diagn;
		Bonus = bon;
	}
}
