/*
 * Pools Block objects. Start builds a two-entry colour table and makes 100 inactive copies of
 * originBlock. GetBlock reuses a pooled block, or makes a new one when the pool is empty, then
 * sets its colour and sprite and activates it. ReleaseBlock plays the block's animation and queues
 * it, and Update returns each queued block to the pool once its animation stops. Both GetBlock
 * overloads read the colour table, which exists only after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BlockProvider : BaseBehaviour {
    public Block originBlock;
    List<BlockInfo> colors;
    public class BlockInfo {
        public GameEnum.BlockColor color;
        public string spriteName;

        public BlockInfo(GameEnum.BlockColor _color, string _spriteName) {
            color = _color;
            spriteName = _spriteName;
        }
    }
    void Start () {
        colors = new List<BlockInfo>();
        colors.Add(new BlockInfo(GameEnum.BlockColor.Sky, "PuzzleUnit_06"));
        colors.Add(new BlockInfo(GameEnum.BlockColor.Pink, "PuzzleUnit_07"));

        blocks = new Queue<Block>();
        for (int index = 0; index < 100; index++) {
            Block block = Instantiate<Block>(originBlock);
            block.cTransform.parent = cTransform;
            block.cTransform.localScale = Vector3.one;
            block.cTransform.localPosition = Vector3.zero;
            block.gameObject.SetActive(false);
            blocks.Enqueue(block);
        }
    }

    void Update() {
        // The loop walks backward so that RemoveAt does not shift unvisited entries and skip them.
        for (int index = about2Release.Count - 1; 0 <= index; index--) {
            Block block = about2Release[index];
            if (!block.cAnimation.isPlaying) {
                releaseBlock(block);
                about2Release.RemoveAt(index);
            }
        }
    }

    List<Block> about2Release = new List<Block>();
    Queue<Block> blocks = new Queue<Block>();
    public Block GetBlock() {
        Block block = null;
        if (0 < blocks.Count) {
            block = blocks.Dequeue();
        } else {
            // A block made here is not parented to the provider until it is released.
            block = Instantiate<Block>(originBlock);
        }
        
        // The int overload of Random.Range excludes its maximum, so each of the two colours is
        // picked with equal odds.
        BlockInfo info = colors[UnityEngine.Random.Range(0, colors.Count)];
        block.color = info.color;
        block.sprite.spriteName = info.spriteName;

        block.gameObject.SetActive(true);
        return block;
    }
    public Block GetBlock(GameEnum.BlockColor color) {
        Block block = null;
        if(0 < blocks.Count) {
            block = blocks.Dequeue();
        }
        else {
            block = Instantiate<Block>(originBlock);
        }

        // Find returns null for a colour with no table entry, and the next line then throws.
        BlockInfo info = colors.Find((obj)=> { return obj.color == color; });
        block.color = info.color;
        block.sprite.spriteName = info.spriteName;
        block.gameObject.SetActive(true);
        return block;
    }
    public void ReleaseBlock(Block block) {
        block.PlayAnim();
        about2Release.Add(block);
    }
    /// <summary>
    /// This resets parent, scale, position and name, so a reused block starts out like a freshly
    /// pooled one.
    /// </summary>
    void releaseBlock(Block block) {
        block.cTransform.parent = cTransform;
        block.cTransform.localScale = Vector3.one;
        block.cTransform.localPosition = Vector3.zero;
        block.name = "block";
        block.gameObject.SetActive(false);
        blocks.Enqueue(block);
    }
}
