// Stand-in for the NGUI UI kit: the widgets, tweens and tools the game's scripts call, and the
// inventory classes under its three example scripts. Nothing is drawn; a host reads the fields.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour
{
  public string spriteName;
  public int depth;
}

public class UILabel : MonoBehaviour
{
  public string text;
}

public class UIButton : MonoBehaviour
{
  public string normalSprite;
}

public class EventDelegate
{
  public delegate void Callback();
  private Callback callback;

  public EventDelegate( Callback call ) { callback = call; }
  public void Execute() { callback(); }
}

/// <summary>Moves its value from from to to over duration seconds of game time, then calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
  public float duration = 1;
  public List<EventDelegate> onFinished = new List<EventDelegate>();
  private float factor;

  public void ResetToBeginning() { factor = 0; }
  public void PlayForward() { enabled = true; }

  public void SetOnFinished( EventDelegate.Callback del )
  {
    onFinished.Clear();
    onFinished.Add( new EventDelegate( del ) );
  }

  private void Update()
  {
    factor = 0 < duration ? System.Math.Min( 1, factor + Time.deltaTime / duration ) : 1;
    Sample( factor );
    if( 1 <= factor ) {
      enabled = false;
      foreach( var del in onFinished.ToArray() ) del.Execute();
    }
  }

  protected abstract void Sample( float t );
}

public class TweenPosition : UITweener
{
  public Vector3 from;
  public Vector3 to;
  protected override void Sample( float t ) { transform.localPosition = from * ( 1 - t ) + to * t; }
}

public class TweenScale : UITweener
{
  public Vector3 from = Vector3.one;
  public Vector3 to = Vector3.one;
  protected override void Sample( float t ) { transform.localScale = from * ( 1 - t ) + to * t; }
}

public static class NGUITools
{
  public static float soundVolume = 1;

  /// <summary>An int from min to max, both included.</summary>
  public static int RandomRange( int min, int max ) { return Random.Range( min, max + 1 ); }

  /// <summary>Plays the clip at volume × soundVolume; a sound too quiet to hear is not played.</summary>
  public static void PlaySound( AudioClip clip, float volume, float pitch )
  {
    volume *= soundVolume;
    if( null != clip && 0.01f < volume ) Debug.Log( "sound: " + clip.name + " at volume " + volume + ", pitch " + pitch );
  }
}

public class InvBaseItem
{
  public enum Slot { None, Weapon, Shield, Body, Head, Feet }

  public int id;
  public string name;
  public Slot slot;
  public int minItemLevel = 1;
  public int maxItemLevel = 1;
}

public class InvGameItem
{
  public enum Quality { Junk, Poor, Worn, Plain, Sturdy, Fine, Good, Superior, Rare, Epic, Mythic, Legendary }

  public int id;
  public InvBaseItem baseItem;
  public Quality quality;
  public int itemLevel = 1;

  public InvGameItem( int id, InvBaseItem baseItem )
  {
    this.id = id;
    this.baseItem = baseItem;
  }

  public override string ToString() { return baseItem.name + " (" + quality + ", level " + itemLevel + ")"; }
}

/// <summary>Items known to the game; every database on an active object is searched.</summary>
public class InvDatabase : MonoBehaviour
{
  public List<InvBaseItem> items = new List<InvBaseItem>();

  public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

  public static InvBaseItem FindByID( int id )
  {
    foreach( var db in list ) {
      var item = db.items.Find( i => i.id == id );
      if( null != item ) return item;
    }
    return null;
  }
}

/// <summary>What a character wears: one item a slot.</summary>
public class InvEquipment : MonoBehaviour
{
  private Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

  public InvGameItem Equip( InvGameItem item ) { return Replace( item.baseItem.slot, item ); }

  /// <summary>Puts item in the slot and hands back the one taken out; an item of another slot is handed back.</summary>
  public InvGameItem Replace( InvBaseItem.Slot slot, InvGameItem item )
  {
    if( null != item && item.baseItem.slot != slot ) return item;
    var previous = GetItem( slot );
    items[ slot ] = item;
    return previous;
  }

  public InvGameItem GetItem( InvBaseItem.Slot slot )
  {
    InvGameItem item;
    items.TryGetValue( slot, out item );
    return item;
  }
}

/// <summary>A slot that shows observedItem in its label; a click swaps the item in hand with the slot's.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
  public static InvGameItem itemInHand;
  public UILabel label;

  protected abstract InvGameItem observedItem { get; }
  protected abstract InvGameItem Replace( InvGameItem item );

  private void Update()
  {
    var item = observedItem;
    label.text = null == item ? "-" : item.ToString();
  }

  private void OnClick() { itemInHand = Replace( itemInHand ); }
}
