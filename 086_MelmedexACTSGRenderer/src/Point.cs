/*
 * Models a point that raises Changed when its coordinates change. PixelPoint holds integer pixel
 * coordinates and fires the event from its setters and from Set.
 */
using System;

using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.ACT.SGRenderer
{

  public class PixelPoint : Point, IPixelPoint
  {
    private int _x;
    private int _y;

    public PixelPoint( )
      : this( 0, 0 )
    {
    }

    public PixelPoint( int x, int y )
    {
      _x = x;
      _y = y;
    }

    #region IPixelPoint Members

    public int X
    {
      get
      {
        return _x;
      }
      set
      {
        // Assigning the current value raises no event.
        if( _x == value )
        {
          return;
        }
        _x = value;

        OnChanged( );
      }
    }

    public int Y
    {
      get
      {
        return _y;
      }
      set
      {
        if( _y == value )
        {
          return;
        }
        _y = value;

        OnChanged( );
      }
    }

    /// <summary>
    /// Unlike the setters, Set raises Changed even when neither coordinate differs, and raises it
    /// only once for both coordinates.
    /// </summary>
    public void Set( int x, int y )
    {
      _x = x;
      _y = y;

      OnChanged( );
    }

    #endregion

    /// <summary>
    /// The copy has the same coordinates but none of this point's Changed subscribers.
    /// </summary>
    public override IPoint Clone( )
    {
      return new PixelPoint( X, Y );
    }

    public override IWorldPoint ToWorldPoint( )
    {
      throw new NotImplementedException( );
    }

    public override IPixelPoint ToPixelPoint( )
    {
      // Returns this same instance, so changes made through the result raise this point's Changed.
      return this;
    }
  }

  public abstract class Point : IPoint
  {
    #region IPoint members

    public abstract IPoint Clone( );
    public abstract IWorldPoint ToWorldPoint( );
    public abstract IPixelPoint ToPixelPoint( );

    public event EventHandler Changed;

    protected void OnChanged( )
    {
      if( Changed != null )
      {
        Changed( this, new EventArgs( ) );
      }
    }
    #endregion
  }
}
