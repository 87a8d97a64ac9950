/*
 * Builds the level from a text file with one character per cell, then starts PowerUpSpawner only
 * after every tile exists.
 */
using System.IO;
using UnityEngine;

public class MapMaker : MonoBehaviour {

	public int limitDimX = 35;
	public int limitDimY = 21;
	public int originX;
	public int originY;
	public string pathFile = "world.map";
	public GameObject prefabWall;
	public GameObject prefabFloor;
	public GameObject prefabIntersection;
	public GameObject prefabPassageZiggurat;
	public GameObject prefabCentreZiggurat;
	public GameObject prefabUnvisibleWallZiggurat;
	public GameObject prefabUnvisibleWallSpawn;
	public GameObject prefabUnvisibleFloorSpawn;
	public GameObject prefabSpawnMonster;
	public GameObject referee;
	private int dimX;
	private int dimY;
	private string stringMap;

	void Start () {
		this.ReadFile ();
		this.GenerateMap ();
		this.referee.GetComponent<PowerUpSpawner> ().Init ();
	}

	void ReadFile() {
		// A relative pathFile is resolved against the process working directory.
		StreamReader reader = new StreamReader(this.pathFile); 
		this.stringMap = reader.ReadToEnd ();
		reader.Close(); 
	}

	void GenerateMap() {
		GameObject tmp;
		Vector3 coor;
		coor = new Vector3 ();
		foreach (char ch in this.stringMap) {
			// Column and row become world X and Y, so later lines sit higher. For example, 'w' as
			// the third character of the second line goes to (originX+2, originY+1) and is named
			// "Wall 2 1".
			coor.x = this.originX + this.dimX;
			coor.y = this.originY + this.dimY;
			switch (ch) {
			case 'w':
				tmp = Instantiate (this.prefabWall, coor, Quaternion.identity);
				tmp.transform.name = "Wall " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'f':
				tmp = Instantiate (this.prefabFloor, coor, Quaternion.identity);
				tmp.transform.name = "Floor " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'd':
				tmp = Instantiate (this.prefabIntersection, coor, Quaternion.identity);
				tmp.transform.name = "Intersection " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'e':
				tmp = Instantiate (this.prefabPassageZiggurat, coor, Quaternion.identity);
				tmp.transform.name = "PassageZiggurat " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'r':
				tmp = Instantiate (this.prefabCentreZiggurat, coor, Quaternion.identity);
				tmp.transform.name = "CentreZiggurat " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'z':
				tmp = Instantiate (this.prefabUnvisibleWallZiggurat, coor, Quaternion.identity);
				tmp.transform.name = "UnvisibleWallZiggurat " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'o':
				tmp = Instantiate (this.prefabUnvisibleWallSpawn, coor, Quaternion.identity);
				tmp.transform.name = "UnvisibleWallSpawn " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'p':
				tmp = Instantiate (this.prefabUnvisibleFloorSpawn, coor, Quaternion.identity);
				tmp.transform.name = "UnvisibleFloorSpawn " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			case 'm':
				tmp = Instantiate (this.prefabSpawnMonster, coor, Quaternion.identity);
				tmp.transform.name = "SpawnMonster " + this.dimX.ToString () + " " + this.dimY.ToString ();
				break;
			}
			// Unknown characters, such as spaces or '\r', place nothing but still take up a
			// column.
			this.dimX++;
			// '\n' advances dimX like any cell before the reset, which starts the next row at
			// column 0.
			if (ch == '\n') {
				this.dimX = 0;
				this.dimY++;
			}
		}
	}
}
