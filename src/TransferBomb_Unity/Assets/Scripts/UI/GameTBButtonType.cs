/*
 * Marks which TBButton kind a button is, read when clicked.
 */
using UnityEngine;

public class GameTBButtonType : MonoBehaviour {

    public TBButton _tbButtonType = TBButton.None;
}
