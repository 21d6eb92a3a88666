/*
 * Runs one falling-floor puzzle. Start reads the last played puzzle's data, and buildTiles lays
 * out a grid of floor tiles and columns from its comma-separated tile map. The first tile clicked
 * becomes the current tile, and showArrows marks its open neighbours. Clicking an arrow makes
 * checkClick slide along that direction, collapsing each tile it leaves, until the next cell is a
 * column, is collapsed or is off the board. When no arrow can be shown, the level resets through
 * resetCurrentLevel if other open tiles remain; otherwise it counts as won, the exit mark drops in
 * and the end-game popup opens.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable()]
public class FallingFloorMain : MonoBehaviour {
	public GameObject exitPrefab;			// reference to GameObject bank
	private Clock clock;					// reference to clock
	
	public GameBackgroundEffect gameBackgroundScript;	// reference to game background effects
	public GameHudScript gameHudScript; 				// reference to game hud effects
	
	// tiles variables
	private string puzzleId;
	public GameObject 	TilePrefab;						// reference to tile GameObject
	public GameObject[] Columns;
	public AudioClip 	clickSound;
	public AudioClip 	brokenTileSound;
	public AudioClip 	resetTilesSound;
	public AudioClip 	errorSound;
	/// <summary>
	/// Entry of PuzzleData.PUZZLE_DATA for the current puzzle; buildTiles reads its "tileMap" and
	/// "rows" keys.
	/// </summary>
	private Hashtable 	puzzleData;
	private int 		timeLimit;
	private bool 		puzzlePassed;
	
	/// <summary>
	/// Indexed [x, y], where x is the column and y the row; after buildTiles every cell holds a
	/// floor tile or a column.
	/// </summary>
	private GameObject[,]	currentTiles;					// 2D array of GameObject references
	/// <summary>
	/// Maps each tile's name ("tile_row-column") to its FallingFloorTile script, so a clicked
	/// object's name is enough to reach its state.
	/// </summary>
	private Hashtable currentTilesScripts;
	
	/// <summary>
	/// True until a start tile is chosen; resetCurrentLevel sets it back so the next click picks a
	/// new start.
	/// </summary>
	private bool 		firstClick = true;
	/// <summary>
	/// Holds the object the raycast last hit, and after a slide the tile where it stopped;
	/// showArrows and anyTilesLeft work around this tile.
	/// </summary>
	private GameObject  currentClickedTile;
	/// <summary>
	/// True while resetCurrentLevel runs; it makes checkClick ignore clicks and ends a running
	/// slide.
	/// </summary>
	private bool		resetting = false;
	/// <summary>
	/// Set when a press begins while a popup is shown or the puzzle is passed, and cleared on
	/// release, so that press never reaches the board.
	/// </summary>
	private bool		clickOnUI = false;
	
	private int boardWidth;
	private int boardHeight;
	
	//-------------------------------------------------------------------------------------------------------------------
	// initialization
	//-------------------------------------------------------------------------------------------------------------------
	void Start () {		
		StartCoroutine(BlackFader.instance.fadeOut());
		
		int puzzleIndex = Configuration.lastPlayedPuzzleIndex();
		puzzleId = PuzzleData.PUZZLES_IDS[puzzleIndex];
		puzzleData = (Hashtable)PuzzleData.PUZZLE_DATA[puzzleId];
		
		gameBackgroundScript.setPuzzleId(puzzleId);
		gameHudScript.setPuzzleId(puzzleId);
		// The clock is a component on the HUD's GameObject, not on this one.
		clock = (Clock)gameHudScript.gameObject.GetComponent("Clock");
		
		// initializate board
		buildTiles();	// init tiles
	}
	
	//-------------------------------------------------------------------------------------------------------------------
	// configure tiles' game objects array
	//-------------------------------------------------------------------------------------------------------------------
	private void buildTiles () {
		// get tiles hashtable
		string tileMapStr = (string)puzzleData["tileMap"];
		tileMapStr.Trim();
		tileMapStr = tileMapStr.Replace ("]", string.Empty);
		tileMapStr = tileMapStr.Replace ("[", string.Empty);
		tileMapStr = tileMapStr.Replace (" ", string.Empty);
		tileMapStr = tileMapStr.Replace ("\n", string.Empty);
		tileMapStr = tileMapStr.Replace ("	", string.Empty);
		
		// Each comma-separated entry is one cell in row-major order: "1" is floor, anything else
		// becomes a column.
		string[] tileMap = tileMapStr.Split(","[0]);
		
		boardHeight = RuntimeServices.UnboxInt32(puzzleData["rows"]);
		// Integer division, so 12 entries with 3 rows give a width of 4; leftover entries are
		// dropped.
		boardWidth = tileMap.Length/boardHeight;
		
		currentTiles = new GameObject[boardWidth, boardHeight];
		currentTilesScripts = new Hashtable();
		
	    for (int y = 0; y < boardHeight; y++)        // for each row
	    {
	       for (int x = 0; x < boardWidth; x++) 	// for each column
	       {
	       		// instantiate tile
				GameObject tileToInstantiate = null;
				if(tileMap[y*boardWidth+x] == "1")
					tileToInstantiate = TilePrefab;
				else
					tileToInstantiate = Columns[UnityEngine.Random.Range(0, Columns.Length-1)];
					
	           // Centres the board on the origin, 2 units per cell: with width 4, x = 0..3 lands
	           // at -3, -1, 1, 3. Row 0 gets the largest z, so a growing y moves toward negative
	           // z. Random.Range(0, 4) yields 0 to 3, giving each piece a random quarter turn.
	           GameObject newTile = (GameObject)Instantiate(tileToInstantiate, new Vector3 (x*2-boardWidth+1, 2, -y*2+boardHeight-1), Quaternion.Euler(0, 90*UnityEngine.Random.Range(0, 4), 0)); 

	           // name new tile
	           newTile.name = "tile_" + y + "-" + x;
			   
			   FallingFloorTile tileScript = (FallingFloorTile)newTile.GetComponent("FallingFloorTile");
				tileScript.xPos = x;
				tileScript.zPos = y;
				
				currentTiles[x, y] = newTile;
				currentTilesScripts[newTile.name] = tileScript;
	       }
	    }
	}
	
	// utils
	private void hideAllArrows() {
		FallingFloorTile tileScript = null;
		if(currentTiles != null) {
			int width = currentTiles.GetUpperBound(0)+1;
			int height = currentTiles.GetUpperBound(1)+1;
			for(int x = 0; x < width; x++) {
				for(int y = 0; y < height; y++) {
					GameObject tile = currentTiles[x, y];
					if(tile != null) {
						tileScript = (FallingFloorTile)currentTilesScripts[tile.name];
						
						if(!tileScript.column && !tileScript.collapsed)
							tileScript.showArrow(false);					
					}
				} // height
			} // width
		}
	}
	
	private bool anyTilesLeft() {
		bool anyTilesLeft = false;
		
		FallingFloorTile tileScript = null;
		if(currentTiles != null) {
			int width = currentTiles.GetUpperBound(0)+1;
			int height = currentTiles.GetUpperBound(1)+1;
			for(int x = 0; x < width; x++) {
				for(int y = 0; y < height; y++) {
					GameObject tile = currentTiles[x, y];
					
					// The current tile is left out, so a true result means some other floor tile
					// is still standing; currentClickedTile must not be null here.
					if(tile != null && tile.name != currentClickedTile.name) {
						tileScript = (FallingFloorTile)currentTilesScripts[tile.name];
						
						if(!tileScript.column && !tileScript.collapsed)
							anyTilesLeft = true;					
					}
				} // height
			} // width
		}
		
		return anyTilesLeft;
	}
	
	//-------------------------------------------------------------------------------------------------------------------
	// input
	//-------------------------------------------------------------------------------------------------------------------
	void Update () {
		if(!PopupManager.isPopupActive() && !puzzlePassed) {
			// Only the frame of a press counts, and only if that press did not begin while the
			// board was blocked.
			if(CursorUtils.hitState() == HitState.Down && !clickOnUI) {
				RaycastHit hit = new RaycastHit();
				// The ray reaches 30 units; the hit object's name must be a key in
				// currentTilesScripts.
				if (Physics.Raycast((Ray)CursorUtils.ray(), out hit, 30)) {
					currentClickedTile = hit.transform.gameObject;
					StartCoroutine(checkClick());
				}
				
			}
			else if(CursorUtils.hitState() == HitState.Up && clickOnUI) clickOnUI = false;
		} else {
			if(CursorUtils.hitState() == HitState.Down) clickOnUI = true;
			else if(CursorUtils.hitState() == HitState.Up) clickOnUI = false;
		}
	}

	private IEnumerator checkClick() {
		if(resetting) yield break;
		
		audio.PlayOneShot(clickSound, Mathf.Min(AudioListener.volume, audio.volume));
		
		FallingFloorTile clickedTileScript = (FallingFloorTile)currentTilesScripts[currentClickedTile.name];
		
		// The first click only picks the start tile; nothing collapses.
		if(firstClick) {
			firstClick = false;
			StartCoroutine(showArrows());
		} else {
			// Only a standing tile that currently shows an arrow triggers a slide.
			if(!clickedTileScript.column && !clickedTileScript.collapsed && clickedTileScript.arrowDirection != ArrowDirection.NONE) {
				// break tiles
				ArrowDirection arDir = clickedTileScript.arrowDirection;
				int xMove = 0;
				int zMove = 0;
				
				switch(arDir) {
					// Row index y grows toward negative world z, so UP steps to y - 1.
					case ArrowDirection.UP: xMove = 0; zMove = -1; break;
					case ArrowDirection.RIGHT: xMove = 1; zMove = 0; break;
					case ArrowDirection.DOWN: xMove = 0; zMove = 1; break;
					case ArrowDirection.LEFT: xMove = -1; zMove = 0; break;
				}
				
				// hide all
				hideAllArrows();
				
				// Each arrow sits one cell from the current tile in its own direction, so stepping
				// back once starts the walk on the current tile: a RIGHT arrow at x=1 gives curX =
				// 1 - 1 = 0.
				int curX = clickedTileScript.xPos - xMove;
				int curZ = clickedTileScript.zPos - zMove;
	
				while(curX >= 0 && curX < boardWidth && curZ >= 0 && curZ < boardHeight && !resetting) {
					GameObject nextTile = currentTiles[curX, curZ];
					FallingFloorTile nextTileScript = (FallingFloorTile)currentTilesScripts[nextTile.name];
					
					if(nextTileScript.column || nextTileScript.collapsed) {
						break;
					} else {
						// The tile at cur collapses only if the next cell is open. In a 4-wide
						// open row, starting at x=0 and going right, tiles 0, 1 and 2 fall 0.1 s
						// apart, and x=3 becomes current because x=4 is off the board.
						int nextX = curX+xMove;
						int nextZ = curZ+zMove;
						if(nextX >= 0 && nextX < boardWidth && nextZ >= 0 && nextZ < boardHeight) {
							GameObject nextNextTile = currentTiles[nextX, nextZ];
							FallingFloorTile nextNextTileScript = (FallingFloorTile)currentTilesScripts[nextNextTile.name];
							
							if(nextNextTileScript.column || nextNextTileScript.collapsed) { // stop collapsing
								// The slide ends on nextTile, which becomes the current tile and
								// gets new arrows.
								currentClickedTile = nextTile;
								StartCoroutine(showArrows());
								break;
							} else {
								nextTileScript.enlite(false, Color.white);
								nextTileScript.collapse(true);
								
								audio.PlayOneShot(brokenTileSound, Mathf.Min(AudioListener.volume, audio.volume));
								// The pause makes tiles fall one after another; a reset started
								// during it ends the loop.
								yield return new WaitForSeconds(0.1f);
							}
						} else { // stop collapsing
							currentClickedTile = nextTile;
							StartCoroutine(showArrows());
							break;
						}
					}
					
					curX += xMove;
					curZ += zMove;

				}	
			}
		}
		
	}
	
	public IEnumerator showArrows () {
		bool noArrowsToShow = true;
		// Shows arrows on up to four neighbours that are inside the board and still standing.
		FallingFloorTile clickedTileScript = (FallingFloorTile)currentTilesScripts[currentClickedTile.name];
		
		// left
		if(clickedTileScript.xPos-1 >= 0) {
			GameObject tile1 = currentTiles[clickedTileScript.xPos-1	, clickedTileScript.zPos];
			FallingFloorTile tile1Script =(FallingFloorTile)currentTilesScripts[tile1.name];
			
			if(!tile1Script.column && !tile1Script.collapsed) {
				tile1Script.showArrow(true, ArrowDirection.LEFT);
				noArrowsToShow = false;
			}
		}
		
		// up
		if(clickedTileScript.zPos-1 >= 0) {
			GameObject tile2 = currentTiles[clickedTileScript.xPos	, clickedTileScript.zPos-1];
			FallingFloorTile tile2Script =(FallingFloorTile)currentTilesScripts[tile2.name];
			
			if(!tile2Script.column && !tile2Script.collapsed) {
				tile2Script.showArrow(true, ArrowDirection.UP);
				noArrowsToShow = false;
			}
		}	
		
		// right
		if(clickedTileScript.xPos+1 < currentTiles.GetUpperBound(0)+1) {
			GameObject tile3 = currentTiles[clickedTileScript.xPos+1	, clickedTileScript.zPos];
			FallingFloorTile tile3Script =(FallingFloorTile)currentTilesScripts[tile3.name];
			
			if(!tile3Script.column && !tile3Script.collapsed) {
				tile3Script.showArrow(true, ArrowDirection.RIGHT);
				noArrowsToShow = false;
			}
		}
		
		// down
		if(clickedTileScript.zPos+1 < currentTiles.GetUpperBound(1)+1) {
			GameObject tile4 = currentTiles[clickedTileScript.xPos	, clickedTileScript.zPos+1];
			FallingFloorTile tile4Script =(FallingFloorTile)currentTilesScripts[tile4.name];
			
			if(!tile4Script.column && !tile4Script.collapsed) {
				tile4Script.showArrow(true, ArrowDirection.DOWN);
				noArrowsToShow = false;
			}
		}
		
		// Green marks the current tile; it turns red below when the player is stuck.
		clickedTileScript.enlite(true, Color.green);
		
		if(noArrowsToShow) { // no more arrows to show
			// Stuck while floor remains means a loss: the tile shakes and the level resets after 1
			// s. If no floor remains, the puzzle is solved.
			if(anyTilesLeft()) {
				clickedTileScript.enlite(true, Color.red);
				
				audio.PlayOneShot(errorSound, Mathf.Min(AudioListener.volume, audio.volume));
		    	GameObject curtile = currentTiles[clickedTileScript.xPos, clickedTileScript.zPos];
				iTween.ShakeRotation (curtile, new Hashtable () 
					{
						{ "time" , 0.6f},
						{ "y" , 10}
					}
				);
				yield return new WaitForSeconds(1);
				StartCoroutine(resetCurrentLevel());
			} else if(!puzzlePassed) { // player has passed the puzzle!
				clock.pauseClock();
				gameHudScript.setPuzzlePassed(true);
				puzzlePassed = true;
							
				StartCoroutine(showEndMark());
			}
		}
	}

	private IEnumerator showEndMark() {
		// The exit mark appears 0.1 units above the tile where the last slide stopped.
		GameObject exit = (GameObject)Instantiate(exitPrefab, currentClickedTile.transform.position+new Vector3(0, 0.1f, 0), Quaternion.identity);
		
		// MoveFrom animates from (9, 23, 6) down to that spot, while ScaleFrom shrinks x and z
		// from 5 to the prefab's scale; both take 0.5 s.
		iTween.MoveFrom (exit, new Hashtable () 
			{
				{ "x" , 9},
				{ "y" , 23},
				{ "z" , 6},
				{ "time" , 0.5f},
				{ "easetype" , "easeInQuint"}
			}
		);
		
		iTween.ScaleFrom (exit, new Hashtable () 
			{
				{ "x" , 5},
				{ "z" , 5},
				{ "time" , 0.5f},
				{ "easetype" , "easeInQuint"}
			}
		);
		
		// The popup waits 2 s for the animation, then gets the clock's precise seconds as the
		// result.
		yield return new WaitForSeconds(2);
		
		showEndGamePopup(EndGamePopupType.Win, clock.getPreciseSeconds());
	}

	private IEnumerator resetCurrentLevel() {
		// Set first, so checkClick and any running slide stop during the reset.
		resetting = true;
		
		audio.PlayOneShot(resetTilesSound, Mathf.Min(AudioListener.volume, audio.volume));
		
		// hide all
		hideAllArrows();
		
		// reset all normal tiles
		FallingFloorTile tileScript = null;
		if(currentTiles != null) {
			int width = currentTiles.GetUpperBound(0)+1;
			int height = currentTiles.GetUpperBound(1)+1;
			for(int x = 0; x < width; x++) {
				for(int y = 0; y < height; y++) {
					GameObject tile = currentTiles[x, y];
					
					if(tile != null) {
						tileScript = (FallingFloorTile)currentTilesScripts[tile.name];
						
						if(!tileScript.column) {
							// Read before reset() so the 0.1 s pause follows only tiles that had
							// fallen, bringing them back one at a time.
							bool willWait = tileScript.collapsed;
							tileScript.reset();
							if(willWait) yield return new WaitForSeconds(0.1f);
						}
					}							
				} // y
			} // x
		}
		
		// Input state is cleared only after this last delay, so the next click picks a new start
		// tile.
		yield return new WaitForSeconds(0.5f);
		
		firstClick = true;
		currentClickedTile = null;
		resetting = false;
	}
	
	private void showEndGamePopup(EndGamePopupType type, float result) {
		// Sets the same win flags as showArrows, then unlocks the next puzzle and shows the popup
		// for the last played index.
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		
		// unlock next level
		unlockNextLevel();
		
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(Configuration.lastPlayedPuzzleIndex(), type, result);
	}
	
	private void unlockNextLevel() {
		// The last entry in PUZZLES_IDS has no successor, so nothing is unlocked after it.
		if(Configuration.lastPlayedPuzzleIndex()+1 < PuzzleData.PUZZLES_IDS.Length) {
			string nextPuzzleId = PuzzleData.PUZZLES_IDS[Configuration.lastPlayedPuzzleIndex()+1];
			Configuration.isPuzzleLocked(nextPuzzleId, false);
		}
	}
}
