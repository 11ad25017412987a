// Stand-in for Unity's vector types (namespace UnityEngine): the members and conversions the game uses.
namespace UnityEngine
{
  public struct Vector2
  {
    public float x;
    public float y;

    public Vector2( float x, float y )
    {
      this.x = x;
      this.y = y;
    }

    public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
    public static Vector2 one { get { return new Vector2( 1, 1 ); } }

    public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
    public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }

    /// <summary>As in Unity, equal when closer than 1e-5.</summary>
    public static bool operator ==( Vector2 a, Vector2 b ) { return new Vector3( a.x, a.y ) == new Vector3( b.x, b.y ); }
    public static bool operator !=( Vector2 a, Vector2 b ) { return !( a == b ); }
    /// <summary>
    /// Here Equals is approximate because it goes through ==, whereas Unity's Vector2.Equals
    /// compares each component exactly.
    /// </summary>
    public override bool Equals( object other ) { return other is Vector2 && this == ( Vector2 ) other; }
    public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
    /// <summary>
    /// This prints each float as it is, whereas Unity rounds the components to a fixed number of
    /// decimal places.
    /// </summary>
    public override string ToString() { return "(" + x + ", " + y + ")"; }
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3( float x, float y, float z )
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public Vector3( float x, float y ) : this( x, y, 0 ) { }

    public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
    public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }

    public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
    public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
    public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }

    public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
    internal static Vector3 Inverse( Vector3 a ) { return new Vector3( 1 / a.x, 1 / a.y, 1 / a.z ); }

    public static bool operator ==( Vector3 a, Vector3 b )
    {
      var d = a - b;
      return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
    }

    public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
    /// <summary>
    /// As with Vector2, this Equals is approximate, whereas Unity's Vector3.Equals needs every
    /// component to match exactly.
    /// </summary>
    public override bool Equals( object other ) { return other is Vector3 && this == ( Vector3 ) other; }
    public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
    public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
  }
}
