using UnityEngine;

/// <summary>
/// One piece of the board: knows the slot it belongs in and the slot it stands on, and moves into the
/// gap when clicked next to it.
/// </summary>
public class PieceBehavior: MonoBehaviour{
	private int id;
	private int positionId;

	public void SetID(int c){
		id = c;
	}

	// Records the slot the piece now stands on, from the slot's name "Position" + its id.
	public void SetParent(){
		positionId = int.Parse(transform.parent.name.Substring("Position".Length));
	}

	public bool GoodPosition(){
		return positionId == id;
	}

	void OnMouseDown(){
		if(TableroBehavior.SetFreeDirection(positionId) == 0){
			return;
		}
		TableroBehavior board = transform.parent.parent.GetComponent<TableroBehavior>();
		int oldPositionId = positionId;
		transform.parent = board.FreePosition();
		transform.localPosition = Vector3.zero;
		SetParent();
		TableroBehavior.freePositionId = oldPositionId;
		board.SetFreePosition();
		board.CheckWin();
	}
}
