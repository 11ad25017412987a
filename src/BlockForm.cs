/*
 * Builds a block shape from grid coordinates and animates it. BuildForm draws one block per entry
 * in blockInfos from the supplied factory and parents each one under this form. It then shifts
 * every block so the layout's mean point sits at the form's local origin, and centres a box
 * collider there. AddDepth and the two tween methods act on the built form, so BuildForm should
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class BlockForm : BaseBehaviour {
    public List<Block> blocks = new List<Block>();
    public List<Vector2> blockInfos;
    public TweenPosition tweenPos;
    public TweenScale tweenScale;
    public Vector3 offset { get; protected set; }
    public BoxCollider2D cCollider { get; protected set; }
    public void BuildForm(Func<Block> getBlock) {
        float totalx = 0;
        float totaly = 0;
        for (int index = 0; index < blockInfos.Count; index++) {
            Block block = getBlock();
            Vector2 info = blockInfos[index];
            totalx += info.x;
            totaly += info.y;
            block.name = "block " + info.x.ToString() + " x " + info.y.ToString();
            block.cTransform.parent = cTransform;
            block.cTransform.localScale = Vector3.one;
            // Each coordinate is cast to int, which drops any fraction, and then scaled by the
            // cell spacing: cell (2,1) with a spacing of (10,10) lands at (20,10).
            block.cTransform.localPosition = new Vector3(GameEnum.offset.x * (int)info.x, GameEnum.offset.y * (int)info.y, 0);
            blocks.Add(block);
        }
        // The mean of the layout coordinates, in world units: with cells at (0,0) and (1,0) and
        // GameEnum.offset.x of 10, offset.x is 5.
        offset = new Vector3(totalx / blockInfos.Count * GameEnum.offset.x, totaly / blockInfos.Count * GameEnum.offset.y, 0);
        // This second pass is needed because the mean is only known after every cell has been
        // read. It makes the shape's centroid the point that the collider and the tweens work
        // around.
        for (int index = 0; index < blocks.Count; index++) {
            Block block = blocks[index];
            block.cTransform.localPosition -= offset;
        }
        cCollider = gameObject.GetComponent<BoxCollider2D>();
        cCollider.offset = Vector2.zero;
        // The collider is always 4 by 4 cells, whatever the shape, and is centred on the shape's
        // centroid.
        cCollider.size = new Vector2(GameEnum.offset.x * 4, GameEnum.offset.y * 4);
    }
    public void AddDepth(int depth) {
        for (int index = 0; index < blocks.Count; index++) {
            Block block = blocks[index];
            block.AddDepth(depth);
        }
    }
    /// <summary>
    /// The tween is reset before its ends are set. Finish handlers from an earlier play are
    /// cleared, so only this call's callback runs, and a null callback leaves none.
    /// </summary>
    public void PlayTweenPos(Vector3 from, Vector3 to, float duration, Action callback) {
        tweenPos.enabled = true;
        tweenPos.ResetToBeginning();
        tweenPos.from = from;
        tweenPos.to = to;
        tweenPos.duration = duration;
        tweenPos.onFinished.Clear();
        if(callback != null) {
            tweenPos.SetOnFinished(new EventDelegate.Callback(callback));
        }
        tweenPos.PlayForward();
    }
    /// <summary>
    /// Works the same way as PlayTweenPos, with the scale tween.
    /// </summary>
    public void PlayTweenScale(Vector3 from, Vector3 to, float duration, Action callback) {
        tweenScale.enabled = true;
        tweenScale.ResetToBeginning();
        tweenScale.from = from;
        tweenScale.to = to;
        tweenScale.duration = duration;
        tweenScale.onFinished.Clear();
        if (callback != null) {
            tweenScale.SetOnFinished(new EventDelegate.Callback(callback));
        }
        tweenScale.PlayForward();
    }
}
