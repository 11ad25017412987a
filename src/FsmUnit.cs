/*
 * Base class for states that hold a Stage. Every hook is an empty virtual method, so a subclass
 * overrides only the events it handles.
 */
using UnityEngine;

public class FsmUnit {

    public FsmUnit(Stage _stage) {
        stage = _stage;
    }

    protected Stage stage { get; set; }
    public virtual void OnInit() {
    }
    public virtual void OnFocusIn() {
    }
    public virtual void OnFocusOut() {
    }
    public virtual void OnUpdate() {
    }
    public virtual void OnTouchDown(Vector2 pos) {
    }
    public virtual void OnTouchUp(Vector2 pos) {
    }
    public virtual void OnTouchMove(Vector2 pos) {
    }
    public virtual void OnTouchHold(Vector2 pos) {
    }
}
