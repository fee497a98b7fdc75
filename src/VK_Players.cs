/*
 * Holds a player's id, name, profile URL and avatar texture; Construct sets all five properties at
 * once on an existing instance.
 */
using UnityEngine;

public class VK_players {
	public int id			{ get; set; }
	public string first_name{ get; set; }
	public string last_name	{ get; set; }	
	public string url		{ get; set; }
	public Texture avatar	{ get; set; }
	public void Construct(int _id, string _first_name, string _last_name, string _url, Texture _avatar) {
		id = _id;
		first_name = _first_name;
		last_name = _last_name;
		url = _url;
		avatar = _avatar;
	}
}
