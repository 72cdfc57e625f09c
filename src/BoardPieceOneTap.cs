/*
 * Board piece that changes only its scale: Reset sets it to 3 on every axis and Select sets it to
 * 2.
 */
using UnityEngine;

public class BoardPieceOneTap : BoardPiece {

    public override void Reset()
    {
        base.Reset();
        transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
    }

    public override void Select()
    {
        base.Select();
        transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
    }

    public override void Matched()
    {
        base.Matched();
    }
}
