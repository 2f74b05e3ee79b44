/*
 * Follows the ball upward, shows the climbed height, and recycles two pairs of side walls so they
 * always cover the view. Slot currWall alternates between 0 and 1. When a pair falls below the
 * screen it is moved up two wall heights and replaced with random wall prefabs.
 */
using UnityEngine;

public class MainCameraMove : MonoBehaviour {

	public GameObject Ball;
	public GameObject[] Wall;
	public bool Watching;
	public UILabel Score;
	public float Height;
	
	private GameObject[] WallL;
	private GameObject[] WallR;
	private int currWall = 0;
	/// <summary>
	/// Height of one wall segment. Half of it becomes the orthographic size, so exactly one segment
	/// fills the screen height.
	/// </summary>
	private float sizeWall=40.96f;

	void Awake () {
		GetComponent<Camera>().orthographicSize = sizeWall/2;
		WallL = new GameObject[2];
		WallR = new GameObject[2];
		// Left walls are rotated 180° so that the same prefabs mirror the right side. Both sides
		// start with Wall[4] at y 15 and a second segment one wall height above it.
		WallL[0] = Instantiate(Wall[4], new Vector3(-16, 15, 0), Quaternion.Euler(0,0,180));
		WallL[1] = Instantiate(Wall[3], new Vector3(-16, 15+sizeWall, 0), Quaternion.Euler(0,0,180));
		WallR[0] = Instantiate(Wall[4], new Vector3(16, 15, 0), Quaternion.Euler(0,0,0));
		WallR[1] = Instantiate(Wall[2], new Vector3(16, 15+sizeWall, 0), Quaternion.Euler(0,0,0));
	}
	
	
	void FixedUpdate () {
		if (Ball && Watching){
			// x stays at 0 and z at -10. The camera closes 3·deltaTime of the gap to the ball's
			// height plus 12.
			transform.localPosition = new Vector3(0, Mathf.Lerp(transform.localPosition.y,Ball.transform.localPosition.y+12,3f*Time.deltaTime),-10);
			Height = transform.localPosition.y;
			// The height is shown in steps of 0.1. For example, 1234 → (int)123.4 = 123 → 12.3m.
			Score.text = "Height : " + (int)(Height/10)/10f + "m";
		}
		// A pair is recycled once its center is a full wall height below the camera. For example,
		// the camera at 55.96 puts the threshold at 55.96 − 20.48 − 20.48 = 15, so the first pair
		// moves from 15 to 96.92.
		if (WallL[currWall].transform.localPosition.y<=transform.localPosition.y - GetComponent<Camera>().orthographicSize-sizeWall/2){
			WallL[currWall].transform.localPosition += new Vector3(0,2*sizeWall,0);
			WallR[currWall].transform.localPosition += new Vector3(0,2*sizeWall,0);
			// Destroy takes effect at the end of the frame, so the moved transform is still
			// readable when the replacement is placed.
			Destroy(WallL[currWall]);
			int i= Random.Range(0,Wall.Length);
			WallL[currWall] = Instantiate(Wall[i],WallL[currWall].transform.position,WallL[currWall].transform.rotation);
			Destroy(WallR[currWall]);
			i= Random.Range(0,Wall.Length);
			WallR[currWall] = Instantiate(Wall[i],WallR[currWall].transform.position,WallR[currWall].transform.rotation);
			currWall = (currWall+1)%2;
		}
	}
}
