/*
 * Lays out a grid of tk2d sprites, one per pixel of a texture map, inside rect, then shows or
 * hides and tints each sprite from that pixel's red channel. Start builds the grid once from the
 * current map and paints it; each left-mouse release steps to the next map, wrapping to the first,
 * and repaints the same grid. The ank transform turns one degree around z every frame.
 */
using UnityEngine;

public class MatrixSkyTest : MonoBehaviour {

	public Texture2D[] texMaps;
	int index = 0;
	public Rect rect = new Rect(0, 0, 1.0f, 1.0f);
	public tk2dSprite sample;
	public float gizmoDepth = 0;
	public Color gizmoColor = Color.red;
	tk2dSprite[,] sprites;
	public Transform ank;
	// Use this for initialization
	void Start () {
		instantiateSamples();
		applyClouds();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			index = (index + 1) % texMaps.Length;
			applyClouds();
		}
		ank.Rotate(0,0, 1);
	}

	void OnDrawGizmosSelected(){
		// Outlines rect with (x, y) as its top-left corner, the height running down in world y.
		Debug.DrawLine(new Vector3(rect.x, rect.y, gizmoDepth), new Vector3(rect.x + rect.width, rect.y, gizmoDepth), gizmoColor);
		Debug.DrawLine(new Vector3(rect.x, rect.y, gizmoDepth), new Vector3(rect.x, rect.y - rect.height, gizmoDepth), gizmoColor);
		Debug.DrawLine(new Vector3(rect.x + rect.width, rect.y, gizmoDepth), new Vector3(rect.x + rect.width, rect.y - rect.height, gizmoDepth), gizmoColor);
		Debug.DrawLine(new Vector3(rect.x, rect.y - rect.height, gizmoDepth), new Vector3(rect.x + rect.width, rect.y - rect.height, gizmoDepth), gizmoColor);
	}

	void instantiateSamples(){
		Texture2D map = texMaps[index];
		float wBlock = rect.width / map.width;
		float hBlock = rect.height / map.height;

		// The sprite is twice its extents across; this scale makes it one cell wide and tall.
		Vector3 extents = sample.GetComponent<Renderer>().bounds.extents;
		// Set before cloning so every Instantiate copy inherits the cell-sized scale.
		sample.scale = new Vector2(wBlock / (2f * extents.x), hBlock / (2f * extents.y));

		sprites = new tk2dSprite[texMaps[index].width, texMaps[index].height];
		for (int i = 0; i < texMaps[index].width; i++) {
			for (int j = 0; j < texMaps[index].height; j++) {
				// The sample itself becomes cell (0,0); every other cell is a clone of it.
				sprites[i,j] = i == 0 && j == 0 ? sample : Instantiate(sample);
				sprites[i,j].transform.parent = transform;
				// Cells are centred on this transform: with rect width 1 and a 4-pixel-wide map,
				// wBlock is 0.25 and the columns sit at -0.375, -0.125, 0.125 and 0.375.
				sprites[i,j].transform.localPosition = new Vector2(-rect.width * 0.5f + wBlock * 0.5f + i * wBlock, 
				                                                   -rect.height * 0.5f + hBlock * 0.5f + j * hBlock);
			}
		}
	}

	void applyClouds(){
		Texture2D map = texMaps[index];
		int x = sprites.GetLength(0);
		int y = sprites.GetLength(1);
		for (int i = 0; i < x; i++) {
			for (int j = 0; j < y; j++) {
				float over = map.GetPixel(i,j).r;
				tk2dSprite spr = sprites[i,j];
				// Red of exactly 1 hides the cell; lower values show it with color and alpha both
				// 1 - red, so red 0.25 gives (0.75, 0.75, 0.75, 0.75).
				if(over != 1){
					spr.gameObject.SetActive(true);
					spr.color = (1 - over) * Color.white;
				} else {
					spr.gameObject.SetActive(false);
				}
			}
		}
	}
}
