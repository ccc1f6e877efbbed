using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ChartboostSDK;

/// <summary>
/// Builds a 3x3 board of pieces, shuffles them leaving one gap, tilts the board while the mouse is
/// held, and declares a win when every visible piece is back in place.
/// </summary>
public class TableroBehavior: MonoBehaviour{
	public Transform prefab;
	public GameObject winPopup;
	public static int numberOfColumn = 3; 
	public static int numberOfRow = 3;   


	/// <summary>
	/// Board-wide state shared with the pieces through static members, so only one board should
	/// exist at a time.
	/// </summary>
	public static int freePositionId;
	public static float freeX;
	public static float freeY;

	public float offsetX = 0;
	public float offsetY = 0;
	public Sprite[] sprites;
	public Sprite[] hintSprites;
	private Transform[] pieces;
	private Transform[] positions;
	private List<int> ids;
	private Vector3 slotPosition;

    private Vector3 mouseIni;
    private Vector3 tilt;
    private Vector3 rotationIni;
	private int randomIndex;
	private bool solved;

	public AudioSource soundEnd;


	// Use this for initialization
	void Start () {
		positions = new Transform[numberOfRow * numberOfColumn];
		pieces = new Transform[numberOfColumn * numberOfRow];

		slotPosition.z = 0;

		ids = new List<int>();

		for(int c=0; c<pieces.Length; c++){
			positions[c] = new GameObject("Position" + c).transform;
			positions[c].parent = transform;
			positions[c].localScale = Vector3.one;
			positions[c].localEulerAngles = Vector3.zero;

			pieces[c] = Instantiate(prefab);
			pieces[c].name = "Child" + c;
			pieces[c].parent = positions[c];
			pieces[c].localPosition = Vector3.zero;
			pieces[c].localScale = Vector3.one;
			pieces[c].localEulerAngles = Vector3.zero;
			// Each picture uses nine consecutive sprites, so level 2 uses sprites 18 to 26;
			// sprites must hold 9 times the number of hint sprites.
			pieces[c].FindChild("SpriteChild").GetComponent<SpriteRenderer>().sprite = sprites[c + pieces.Length*Data.level];
			transform.FindChild("Hint").GetComponent<SpriteRenderer>().sprite = hintSprites[Data.level];

			// Column offset from the centre: with 3 columns, c=0 gives -1, c=1 gives 0, c=2 gives
			// +1, times one piece width in local units.
			slotPosition.x = (c % numberOfColumn -(numberOfColumn-1)/2)*pieces[c].FindChild("SpriteChild").GetComponent<SpriteRenderer>().bounds.size.x/(transform.localScale.x*transform.parent.localScale.x)+offsetX;
			// Row 0 is the top row: c=0 gives row offset +1 and c=8 gives -1.
			slotPosition.y = ((numberOfRow-1-Mathf.FloorToInt(c / numberOfColumn))-(numberOfRow-1)/2)*pieces[c].FindChild("SpriteChild").GetComponent<SpriteRenderer>().bounds.size.y/(transform.localScale.y*transform.parent.localScale.y)+offsetY;
			positions[c].localPosition = slotPosition;

			pieces[c].GetComponent<PieceBehavior>().SetParent();
			pieces[c].GetComponent<PieceBehavior>().SetID(c);
		}

        // Untilted rotation that dragging and ResetRotation measure from.
        rotationIni = transform.eulerAngles;

        // Shuffling is delayed one second, so the solved picture shows first.
        Invoke("MixAll", 1);
	}

    /* UPDATE */
	void Update () {
        /* Si el usuario apreta el boton del mouse*/
        if (Input.GetMouseButtonDown(0))
        {   
            /*detenemos la rutina para reiniciar la rotacion del tablero, volvemos a guardar la rotacion del tablero sin inclinar y guardamos la posicion inicial del mouse*/
            StopCoroutine("ResetRotation"); 
            transform.eulerAngles = rotationIni;
            mouseIni = Input.mousePosition;
        }
        /*si el usuario mantiene el mouse apretado*/
        if (Input.GetMouseButton(0))
        {
            /*formulas para que la rotacion sea proporcional al desplazamiento del mouse y que no supere los 15 grados*/
            tilt.z = 0;
            // Horizontal drag turns about Y and vertical drag about X, at 0.05 degrees per pixel,
            // clamped to ±15; a 400 pixel drag reaches the limit.
            tilt.y = Mathf.Max(Mathf.Min(-(Input.mousePosition.x - mouseIni.x) * 0.05f, 15), -15);
            tilt.x = Mathf.Max(Mathf.Min((Input.mousePosition.y - mouseIni.y) * 0.05f, 15), -15);
            transform.eulerAngles = tilt + rotationIni; //aplicamos la inclinacion al tablero
        }
        /*si el usuario deja de tocar llamamos a la rutina que reinicia la inclinacion del tablero*/
        if(Input.GetMouseButtonUp(0)){
            StartCoroutine("ResetRotation");
        }

        // Space triggers a win at once, without checking the pieces.
        if(Input.GetKeyDown (KeyCode.Space)){
			Win ();
		}

	}

    /* REINICIO DE INCLINACION*/
    IEnumerator ResetRotation()
    {
        /*esto lo hacemos porque unity almacena los angulos de rotacion de sus objetos en variables de tipo float desde 0 a 360 pero a veces de lo negativos y las rotaciones se hicen sobre el sentido contrario a lo que queremos , por ejemplo si queremos rotar 360 grados el tablero queda sin rotacion pero girando en sentido de reloj*/
        tilt.x = transform.eulerAngles.x > 180 ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
        // Eases back over ten frames, each removing a third of the remaining tilt, so about 1.7%
        // of it is left before the final snap.
        tilt.y = transform.eulerAngles.y > 180 ? transform.eulerAngles.y - 360 : transform.eulerAngles.y;
        for (int i = 0; i < 10; i++) /*se inclina 10 veces*/
        {
            /*a cada paso se reduce 1/3 de la inclinacion restante en sentido del angulo sin inclinar */
            tilt.x -= (tilt.x - rotationIni.x) / 3;
            tilt.y -= (tilt.y - rotationIni.y) / 3;
            transform.eulerAngles = tilt; //aplicamos la inclinacion
            yield return  null; //terminamos la ejecucion en este frame y arrancamos en el siguiente
        }
        transform.eulerAngles = rotationIni; /*Reiniciamos la inclinacion*/
    }

    /* ROMPE EL ORDEN SECUENCIAL DE LAS PIEZAS PARA CREAR EL TABLERO DEL JUEGO*/
	void MixAll(){
		for (int c = 0; c < pieces.Length; c++) {
			ids.Add(c);
		}

		// The last piece is taken off the board and hidden, and its slot becomes the gap if the
		// draw leaves it there.
		pieces[pieces.Length-1].parent = null;
		pieces[pieces.Length-1].gameObject.SetActive(false);
		for(int i=0;i<pieces.Length-1; i++){
			// Picks one of the positions still free; ids shrinks by one each pass, so exactly one
			// id remains as the gap.
			randomIndex = UnityEngine.Random.Range(0, pieces.Length-i);
			pieces[i].parent = positions[ids[randomIndex]];
			pieces[i].localPosition = Vector3.zero;
			pieces[i].GetComponent<PieceBehavior>().SetParent();
			ids.RemoveAt(randomIndex);
		}
		freePositionId = ids[0];
		freeX =	positions[freePositionId].localPosition.x;
		freeY =	positions[freePositionId].localPosition.y;
		
	}
    
	/// <summary>
	/// Returns 0 unless p is next to the gap: 2 or 4 when p is left or right of it in the same row,
	/// 3 or 1 when p is above or below it.
	/// </summary>
	public static int SetFreeDirection(int p){
		// Row test divides by numberOfRow, which matches the column count only because the board
		// is square.
		if (Mathf.FloorToInt(freePositionId/numberOfRow) == Mathf.FloorToInt(p/numberOfRow)) {
			if(freePositionId-1 == p){
				return 2;
			}
			if(freePositionId+1 == p){
				return 4;
			}
			return 0;
		}
		else{
			if(freePositionId-numberOfColumn == p){
				return 3;
			}
			if(freePositionId+numberOfColumn == p){
				return 1;
			}
			return 0;
		}
	}

	 public void SetFreePosition(){
		freeX =	positions[freePositionId].localPosition.x;
		freeY =	positions[freePositionId].localPosition.y;
	}

	public Transform FreePosition(){
		return positions[freePositionId];
	}

	public void CheckWin(){
		solved = true;
		// The hidden last piece is left out of the check.
		for(int c=0; c<pieces.Length-1; c++){
			 solved = solved && pieces[c].GetComponent<PieceBehavior>().GoodPosition();
		}
		if(solved){
			Win();
		}
	}

	void Win() {
		// The hidden piece goes back into the last slot to complete the picture.
		pieces[pieces.Length-1].parent = positions[positions.Length-1];
		pieces[pieces.Length-1].gameObject.SetActive(true);
		soundEnd.Play();
		Chartboost.showInterstitial(CBLocation.LevelComplete);
		winPopup.SetActive(true);
		// Moves to the next picture and wraps around to the first after the last hint sprite.
		Data.level = (Data.level + 1) % hintSprites.Length;
	}
}
