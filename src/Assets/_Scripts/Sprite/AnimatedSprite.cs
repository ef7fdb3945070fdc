/*
 * Plays a sprite-sheet animation by shifting the texture offset and scale over a grid of cells
 * described by AnimationData. Play records a start time, UpdateAnimation turns the elapsed time
 * into a cell index, and SetAnimationSprite maps that index to UV values. Outside play mode the
 * editor shows the default cell.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatedSprite : MonoBehaviour {
    public AnimationData data;

    public Vector2 textureOffset;

    bool animate;
    Vector2 offset;
    bool hideAfterStop;
    bool reversed;
    float animationStartTime;

    bool stopAnimation;

    public bool IsPlaying {
        get {
            return animate;
        }
    }

    void Start () {
        if (data.playOnAwake) {
            Play ();
        } else {
            SetAnimationSprite (data.defaultCell);
        }        
    }
	
	void Update () {
	    if (Application.isPlaying) {
			UpdateAnimation ();
		} else if (Application.isEditor) {
			SetAnimationSprite(data.defaultCell);
		}
	}

    public void Play() {
        Play(data.loop, false, false);
    }
	
	public void Play(bool loop, bool reversed, bool hideAfterStop) {        
        GetComponent<Renderer>().enabled = true;
        if (reversed) SetAnimationSprite(data.totalCells - 1);
		
		data.loop = loop;                
		
		// If an animation is already running, only the loop flag (which is written back into data)
		// and the reversed first frame take effect; the start time and the other flags stay as
		// they were.
		if (animate) return;
		animate = true;                
        
        animationStartTime = Time.time;
		this.hideAfterStop = hideAfterStop;
		this.reversed = reversed;		
	}

	public void SetAnimationTexture(Texture2D texture) {
        GetComponent<Renderer>().material.mainTexture = texture;
        SetAnimationSprite(data.defaultCell);
	}
	
	private void UpdateAnimation() {
		if (!animate) return;
		
		// The index wraps into 0..totalCells-1. For example, fps 10 after 0.75 s gives 7, and with
		// 4 cells that becomes 3.
		int currentCell = Mathf.FloorToInt((Time.time - animationStartTime) * data.fps);
		currentCell = (currentCell + data.totalCells) % data.totalCells;
        
		// A non-looping animation keeps showing its final cell until the raw index wraps back to
		// 0, and only then stops.
		if (currentCell == 0 && stopAnimation) {
			animate = false;
			stopAnimation = false;
			if (hideAfterStop) GetComponent<Renderer>().enabled = false; 				
			return;
		}
		if (reversed) currentCell = data.totalCells - currentCell - 1;     

		SetAnimationSprite(currentCell);

		if (!data.loop) {
			if ((currentCell == data.totalCells - 1 && !reversed) || (currentCell == 0 && reversed)) {
				stopAnimation = true;
			}
		}        
	}

	private void SetAnimationSprite(int index) {
        float xTextureSize = 1f / data.colCount;
        float yTextureSize = 1f / data.rowCount;

        Vector2 textureSize = new Vector2(xTextureSize, yTextureSize);

        int col = index % data.colCount;
        int row = index / data.colCount;        

        float x = (col + data.colNumber) * textureSize.x;
        // Rows are counted from the top, while UV origin is at the bottom. With a 4×4 grid, index
        // 5 gives col 1 and row 1, so x = 0.25 and y = 1 - 0.25 - 0.25 = 0.5.
        float y = 1 - textureSize.y - (row + data.rowNumber) * textureSize.y;        

        Vector2 offset = new Vector2(x, y);

        // In play mode .material gives this renderer its own material instance; in the editor
        // sharedMaterial edits the material asset itself.
        if (Application.isPlaying) {
            GetComponent<Renderer>().material.mainTextureOffset = offset + textureOffset;
            GetComponent<Renderer>().material.mainTextureScale = textureSize;
        }
        else if (Application.isEditor) {
            GetComponent<Renderer>().sharedMaterial.mainTextureOffset = offset + textureOffset;
            GetComponent<Renderer>().sharedMaterial.mainTextureScale = textureSize;
        }
	}

}

[System.Serializable]
public class AnimationData {
	public int rowNumber;
	public int colNumber;

	public int colCount = 4;
	public int rowCount = 4;

	public int totalCells = 4;

	public int fps = 10;

    public int defaultCell = 0;

    public bool loop = false;
    public bool playOnAwake = false;
}
