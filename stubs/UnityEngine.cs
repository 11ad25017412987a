// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and frame loop
// that the game's scripts call, with no renderer. A host builds the scene, then steps Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    public virtual string name { get; set; }

    /// <summary>
    /// Copies the original's GameObject and its components with their public fields; a list is
    /// copied, and a reference to a component of the original points at the clone's own.
    /// </summary>
    public static T Instantiate<T>( T original ) where T : Object
    {
      var source = original as GameObject ?? ( ( Component ) ( Object ) original ).gameObject;
      var clone = new GameObject( source.name + "(Clone)" );
      clone.layer = source.layer;
      clone.activeSelf = source.activeSelf;
      clone.transform.localPosition = source.transform.position;
      clone.transform.localScale = source.transform.localScale;
      for( int i = 1 ; i < source.components.Count ; ++i ) {
        clone.Add( ( Component ) Activator.CreateInstance( source.components[ i ].GetType() ) );
      }
      for( int i = 1 ; i < source.components.Count ; ++i ) {
        foreach( var field in source.components[ i ].GetType().GetFields( BindingFlags.Public | BindingFlags.Instance ) ) {
          field.SetValue( clone.components[ i ], map( field.GetValue( source.components[ i ] ), source, clone ) );
        }
      }
      if( Engine.loaded && clone.activeInHierarchy ) Engine.Enable( clone );
      if( original is GameObject ) return ( T ) ( Object ) clone;
      return ( T ) ( Object ) clone.components[ source.components.IndexOf( ( Component ) ( Object ) original ) ];
    }

    private static object map( object value, GameObject source, GameObject clone )
    {
      if( value == source ) return clone;
      var component = value as Component;
      if( null != component && component.gameObject == source ) return clone.components[ source.components.IndexOf( component ) ];
      var list = value as IList;
      if( null == list || value is Array ) return value;
      var copy = ( IList ) Activator.CreateInstance( value.GetType() );
      foreach( var item in list ) copy.Add( map( item, source, clone ) );
      return copy;
    }

    /// <summary>Removes a component from its object; the game destroys no whole object.</summary>
    public static void Destroy( Object obj )
    {
      var component = ( Component ) obj;
      component.gameObject.components.Remove( component );
      Engine.components.Remove( component );
    }

    /// <summary>Live components of the type on active objects, in the order they were made.</summary>
    public static T[] FindObjectsOfType<T>() where T : Object
    {
      var found = new List<T>();
      foreach( var c in Engine.components ) {
        if( c is T && c.gameObject.activeInHierarchy ) found.Add( ( T ) ( Object ) c );
      }
      return found.ToArray();
    }
  }

  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

  public class GameObject : Object
  {
    internal List<Component> components = new List<Component>();
    internal bool prefab;
    public int layer;
    public bool activeSelf { get; internal set; }
    public Transform transform { get; private set; }

    /// <summary>A prefab is an asset: it gets no messages and is only copied by Instantiate.</summary>
    public GameObject( string name = "GameObject", bool prefab = false )
    {
      this.name = name;
      this.prefab = prefab;
      activeSelf = true;
      if( !prefab ) Engine.objects.Add( this );
      transform = Add( new Transform() );
    }

    public bool activeInHierarchy
    {
      get { return activeSelf && ( null == transform.parent || transform.parent.gameObject.activeInHierarchy ); }
    }

    public void SetActive( bool value )
    {
      bool was = activeInHierarchy;
      activeSelf = value;
      if( !was && activeInHierarchy && Engine.loaded ) Engine.Enable( this );
    }

    internal T Add<T>( T component ) where T : Component
    {
      component.gameObject = this;
      components.Add( component );
      if( !prefab ) Engine.components.Add( component );
      return component;
    }

    public T AddComponent<T>() where T : Component, new()
    {
      var component = Add( new T() );
      if( Engine.loaded && activeInHierarchy ) Engine.Wake( component );
      return component;
    }

    public T GetComponent<T>() where T : class
    {
      foreach( var c in components ) {
        if( c is T ) return c as T;
      }
      return null;
    }

    /// <summary>Calls the named method, public or not, on every component of this object.</summary>
    public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver )
    {
      bool received = false;
      foreach( var c in components.ToArray() ) received |= Engine.Call( c, methodName, value );
      if( !received && SendMessageOptions.RequireReceiver == options ) Debug.LogWarning( "SendMessage " + methodName + " has no receiver!" );
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
  }

  public class Behaviour : Component
  {
    public bool enabled = true;
    internal bool awake;
    internal bool started;
  }

  public class MonoBehaviour : Behaviour { }

  public class Transform : Component
  {
    private Transform _parent;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;

    /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
    public Transform parent
    {
      get { return _parent; }
      set
      {
        var world = position;
        if( null != _parent ) _parent.children.Remove( this );
        _parent = value;
        if( null != _parent ) _parent.children.Add( this );
        position = world;
      }
    }

    public Vector3 lossyScale
    {
      get { return null == parent ? localScale : Vector3.Scale( parent.lossyScale, localScale ); }
    }

    public Vector3 position
    {
      get { return null == parent ? localPosition : parent.position + Vector3.Scale( parent.lossyScale, localPosition ); }
      set { localPosition = null == parent ? value : Vector3.Scale( value - parent.position, Vector3.Inverse( parent.lossyScale ) ); }
    }

    public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4( lossyScale ); } }
    public Matrix4x4 worldToLocalMatrix { get { return new Matrix4x4( Vector3.Inverse( lossyScale ) ); } }
  }

  /// <summary>
  /// A transform's matrix as the game uses it: as in Unity, a Vector3 meets a matrix as a Vector4
  /// with w = 0, so only the scale on its diagonal acts (transforms here have no rotation).
  /// </summary>
  public struct Matrix4x4
  {
    private Vector3 scale;

    public Matrix4x4( Vector3 scale ) { this.scale = scale; }

    public static Vector3 operator *( Matrix4x4 m, Vector3 v ) { return Vector3.Scale( m.scale, v ); }
  }

  /// <summary>An orthographic camera over a screen of pixelWidth × pixelHeight.</summary>
  public class Camera : Behaviour
  {
    public float orthographicSize = 5;
    public int pixelWidth = 720;
    public int pixelHeight = 1280;

    public static Camera main
    {
      get { var cameras = FindObjectsOfType<Camera>(); return 0 < cameras.Length ? cameras[ 0 ] : null; }
    }

    private Vector3 halfView { get { return new Vector3( orthographicSize * pixelWidth / pixelHeight, orthographicSize ); } }

    public Vector3 ScreenToViewportPoint( Vector3 p ) { return new Vector3( p.x / pixelWidth, p.y / pixelHeight, p.z ); }
    public Vector3 ViewportToScreenPoint( Vector3 p ) { return new Vector3( p.x * pixelWidth, p.y * pixelHeight, p.z ); }

    public Vector3 ViewportToWorldPoint( Vector3 p )
    {
      var world = transform.position + Vector3.Scale( new Vector3( p.x * 2 - 1, p.y * 2 - 1 ), halfView );
      world.z = p.z;
      return world;
    }

    public Vector3 WorldToViewportPoint( Vector3 p )
    {
      var view = Vector3.Scale( p - transform.position, Vector3.Inverse( halfView ) );
      return new Vector3( ( view.x + 1 ) / 2, ( view.y + 1 ) / 2, p.z - transform.position.z );
    }
  }

  public class Collider2D : Behaviour
  {
    public Vector2 offset;
    public virtual bool OverlapPoint( Vector2 point ) { return false; }
  }

  public class BoxCollider2D : Collider2D
  {
    public Vector2 size = Vector2.one;

    public override bool OverlapPoint( Vector2 point )
    {
      var scale = transform.lossyScale;
      var center = transform.position + Vector3.Scale( scale, offset );
      return Math.Abs( point.x - center.x ) <= Math.Abs( size.x * scale.x ) / 2
          && Math.Abs( point.y - center.y ) <= Math.Abs( size.y * scale.y ) / 2;
    }
  }

  public static class Physics2D
  {
    /// <summary>The first enabled collider on an active object of the layers in layerMask that holds the point.</summary>
    public static Collider2D OverlapPoint( Vector2 point, int layerMask )
    {
      foreach( var c in Object.FindObjectsOfType<Collider2D>() ) {
        if( c.enabled && 0 != ( layerMask & ( 1 << c.gameObject.layer ) ) && c.OverlapPoint( point ) ) return c;
      }
      return null;
    }
  }

  public static class LayerMask
  {
    // The project's layers: Unity's built-in ones, and BlockForm as the first user layer.
    private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "BlockForm" };

    public static int NameToLayer( string layerName ) { return Array.IndexOf( layers, layerName ); }
  }

  /// <summary>Plays its clip, which lasts length seconds of game time.</summary>
  public class Animation : Behaviour
  {
    public float length = 0.3f;
    private float end = float.MinValue;

    public bool isPlaying { get { return Time.time < end; } }
    public bool Play() { end = Time.time + length; return true; }
  }

  public class AudioClip : Object { }

  public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

  public static class Application
  {
    private static string _persistentDataPath;
    public static int targetFrameRate;
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

    /// <summary>A per-user data folder, as Unity's; a host may point it elsewhere.</summary>
    public static string persistentDataPath
    {
      get
      {
        if( null == _persistentDataPath ) {
          _persistentDataPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create ), "unity3d", "block-puzzle" );
        }
        Directory.CreateDirectory( _persistentDataPath );
        return _persistentDataPath;
      }
      set { _persistentDataPath = value; }
    }
  }

  public enum KeyCode { I = 105, O = 111, P = 112 }
  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

  public struct Touch
  {
    public Vector2 position;
    public TouchPhase phase;
  }

  /// <summary>One pointer, seen as mouse button 0 and as touch 0, and the keys a host presses.</summary>
  public static class Input
  {
    private static bool down, wasDown;
    private static Vector2 pointer, lastPointer;
    private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

    /// <summary>The host's side: where the pointer is and whether it is pressed this frame.</summary>
    public static void SetPointer( Vector2 position, bool pressed )
    {
      pointer = position;
      down = pressed;
    }

    public static void PressKey( KeyCode key ) { keys.Add( key ); }

    internal static void NextFrame()
    {
      wasDown = down;
      lastPointer = pointer;
      keys.Clear();
    }

    internal static void Reset()
    {
      down = wasDown = false;
      keys.Clear();
    }

    public static Vector3 mousePosition { get { return pointer; } }
    public static bool GetMouseButton( int button ) { return 0 == button && down; }
    public static bool GetMouseButtonDown( int button ) { return 0 == button && down && !wasDown; }
    public static bool GetMouseButtonUp( int button ) { return 0 == button && !down && wasDown; }
    public static bool GetKeyDown( KeyCode key ) { return keys.Contains( key ); }
    public static int touchCount { get { return down || wasDown ? 1 : 0; } }

    public static Touch GetTouch( int index )
    {
      var touch = new Touch { position = pointer, phase = TouchPhase.Stationary };
      if( !wasDown ) touch.phase = TouchPhase.Began;
      else if( !down ) touch.phase = TouchPhase.Ended;
      else if( pointer != lastPointer ) touch.phase = TouchPhase.Moved;
      return touch;
    }
  }

  public static class Time
  {
    private static float _timeScale = 1;
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }

    /// <summary>As in Unity, a value outside 0 to 100 is refused.</summary>
    public static float timeScale
    {
      get { return _timeScale; }
      set
      {
        if( 0 <= value && value <= 100 ) _timeScale = value;
        else Debug.LogWarning( "Time.timeScale is out of range: " + value );
      }
    }

    internal static void Reset()
    {
      _timeScale = 1;
      deltaTime = time = 0;
    }
  }

  public static class Debug
  {
    public static void Log( object message ) { Console.WriteLine( message ); }
    public static void LogWarning( object message ) { Console.WriteLine( "warning: " + message ); }
  }

  public static class Random
  {
    private static System.Random random = new System.Random();

    /// <summary>An int from min up to, not including, max.</summary>
    public static int Range( int min, int max ) { return max <= min ? min : random.Next( min, max ); }
  }

  [AttributeUsage( AttributeTargets.Class )]
  public class AddComponentMenu : Attribute
  {
    public AddComponentMenu( string menuName ) { }
  }

  /// <summary>
  /// The player loop a host steps: Awake when an object is made (or first becomes active), OnEnable
  /// when it becomes active, Start before its first Update, then Update each frame.
  /// </summary>
  public static class Engine
  {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Component> components = new List<Component>();
    internal static bool loaded;

    /// <summary>Starts an empty scene.</summary>
    public static void Reset()
    {
      objects.Clear();
      components.Clear();
      loaded = false;
      Time.Reset();
      Input.Reset();
      Social.Active = null;
    }

    public static void Frame( float seconds )
    {
      Time.deltaTime = seconds * Time.timeScale;
      Time.time += Time.deltaTime;
      if( !loaded ) {
        loaded = true;
        foreach( var go in objects.ToArray() ) {
          if( null == go.transform.parent && go.activeSelf ) Enable( go );
        }
      }
      // Behaviours added during a Start start too before the first Update.
      for( var pending = live( false ) ; 0 < pending.Count ; pending = live( false ) ) {
        foreach( var b in pending ) {
          if( !isLive( b ) ) continue;
          b.started = true;
          Call( b, "Start" );
        }
      }
      foreach( var b in live( true ) ) {
        if( isLive( b ) ) Call( b, "Update" );
      }
      Input.NextFrame();
    }

    /// <summary>Sends a message to every object, as Unity does with OnApplicationQuit.</summary>
    public static void Broadcast( string methodName, object value = null )
    {
      foreach( var go in objects.ToArray() ) go.SendMessage( methodName, value, SendMessageOptions.DontRequireReceiver );
    }

    private static List<Behaviour> live( bool started )
    {
      var found = new List<Behaviour>();
      foreach( var c in components ) {
        var b = c as Behaviour;
        if( null != b && started == b.started && b.enabled && b.gameObject.activeInHierarchy ) found.Add( b );
      }
      return found;
    }

    /// <summary>Not destroyed, enabled and on an active object: a change made earlier in the frame counts.</summary>
    private static bool isLive( Behaviour b )
    {
      return b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains( b );
    }

    internal static void Enable( GameObject go )
    {
      foreach( var c in go.components.ToArray() ) Wake( c );
      foreach( var child in go.transform.children.ToArray() ) {
        if( child.gameObject.activeSelf ) Enable( child.gameObject );
      }
    }

    internal static void Wake( Component c )
    {
      var b = c as Behaviour;
      if( null == b ) return;
      if( !b.awake ) {
        b.awake = true;
        Call( b, "Awake" );
      }
      if( b.enabled ) Call( b, "OnEnable" );
    }

    internal static bool Call( Component c, string methodName, object value = null )
    {
      for( var type = c.GetType() ; null != type ; type = type.BaseType ) {
        var method = type.GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
        if( null == method ) continue;
        method.Invoke( c, BindingFlags.DoNotWrapExceptions, null, 0 == method.GetParameters().Length ? null : new[] { value }, null );
        return true;
      }
      return false;
    }
  }
}
