/*
 * Inspector data holder for the album: Scene1 to Scene8 are the GameObject lists that
 * PlaygroundController indexes for positions and on/off toggling, with parallel Sprite lists
 * beside them. The Header texts are only inspector labels; which list serves a scene is decided by
 * PlaygroundController's branches.
 */
using UnityEngine;
using System.Collections.Generic;

public class PositionInAlbum : MonoBehaviour {

	[Header ("Items")]

	[Header ("KidRoom")]
	public List<GameObject> Scene1;
	[Header ("Kitchen")]
	public List<GameObject> Scene2;
	[Header ("WorkRoom")]
	public List<GameObject> Scene3;
	[Header ("ToolsHouse")]
	public List<GameObject> Scene4;
	[Header ("Garden")]
	public List<GameObject> Scene5;
	[Header ("Gorod")]
	public List<GameObject> Scene6;
	[Header ("Yard")]
	public List<GameObject> Scene7;
	[Header ("Mayak")]
	public List<GameObject> Scene8;

	[Header ("KidRoom")]
	[Header ("Sprites")]
	public List<Sprite> SpritesScene1;
	[Header ("Kitchen")]
	public List<Sprite> SpritesScene2;
	[Header ("WorkRoom")]
	public List<Sprite> SpritesScene3;
	[Header ("Garden")]
	public List<Sprite> SpritesScene4;
	[Header ("Gorod")]
	public List<Sprite> SpritesScene5;
	[Header ("ToolsHouse")]
	public List<Sprite> SpritesScene6;
	[Header ("Yard")]
	public List<Sprite> SpritesScene7;
	[Header ("Mayak")]
	public List<Sprite> SpritesScene8;

}
