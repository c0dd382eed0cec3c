/*
 * Declares two exception types, EExternal and EExternalException, each paired with a nested
 * metaclass that holds one shared Instance and builds new exceptions through CreateInstance
 * overloads. The static class-level methods take that metaclass as Self and forward to
 * ExceptionHelper or TObjectHelper, while the instance methods forward the exception itself.
 * Touching a metaclass first creates its Instance, then runs the exception's class constructor,
 * which in turn runs the SysUtils unit's class constructor.
 */
namespace Borland.Vcl
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using Borland.Vcl.Units;
  using Borland.Vcl;

  [TUnitName("Borland.Vcl.SysUtils")]
  public class EExternal : Exception
  {
    [ComVisibleAttribute(false)]
    [CLSCompliantAttribute(false)]
    public class MetaEExternal : Borland.Delphi.b
    {
      /// <summary>
      /// Shared metaclass object, assigned by the class constructor below before EExternal's own
      /// class constructor is forced to run.
      /// </summary>
      public static EExternal.MetaEExternal Instance;
      public MetaEExternal()
      {
        FInstanceTypeHandle = typeof(EExternal).TypeHandle;
      }
      static MetaEExternal()
      {
        Instance = new EExternal.MetaEExternal();
        // Forces EExternal's class constructor, and through it the SysUtils unit's, so that whole
        // chain has run once this metaclass is in use.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(EExternal).TypeHandle );
      }
      /// <summary>
      /// Each overload builds a fresh EExternal through the matching base Exception constructor and
      /// returns it typed as object, so callers must cast the result.
      /// </summary>
      public virtual object CreateInstance()
      {
        object e;
        EExternal e1;
        e1 = new EExternal(  );
        e = e1;
        return e;
      }
      public virtual object CreateInstance( string message )
      {
        object e;
        EExternal e1;
        e1 = new EExternal( message );
        e = e1;
        return e;
      }
      public virtual object CreateInstance( string message, Exception innerException )
      {
        object e;
        EExternal e1;
        e1 = new EExternal( message, innerException );
        e = e1;
        return e;
      }
    }

    /// <summary>
    /// The three Create factories pass the metaclass, message, arguments and help context straight
    /// to ExceptionHelper and return whatever exception it builds; no EExternal instance is needed
    /// to call them.
    /// </summary>
    public static Exception CreateFmt( MetaEExternal Self, [In] string Msg, [In] params object[] Args )
    {
      return ExceptionHelper.CreateFmt( Self, Msg, Args );
    }

    public static Exception CreateHelp( MetaEExternal Self, [In] string Msg, int AHelpContext )
    {
      return ExceptionHelper.CreateHelp( Self, Msg, AHelpContext );
    }

    public static Exception CreateFmtHelp( MetaEExternal Self, [In] string Msg, [In] object[] Args, int AHelpContext )
    {
      return ExceptionHelper.CreateFmtHelp( Self, Msg, Args, AHelpContext );
    }

    public void Free()
    {
      TObjectHelper.Free( this );
    }

    [return:  TAliasType(typeof( Borland.Delphi.b ))]
    public Borland.Delphi.b ClassType()
    {
      return TObjectHelper.ClassType( this );
    }

    /// <summary>
    /// Class-level queries take the metaclass as Self and forward it to TObjectHelper, so they work
    /// without an exception instance; Free, ClassType, FieldAddress and Dispatch forward this
    /// instead.
    /// </summary>
    public static string ClassName( MetaEExternal Self )
    {
      return TObjectHelper.ClassName( Self );
    }

    public static bool ClassNameIs( MetaEExternal Self, [In] string Name )
    {
      return TObjectHelper.ClassNameIs( Self, Name );
    }

    [return:  TAliasType(typeof( Borland.Delphi.b ))]
    public static Borland.Delphi.b ClassParent( MetaEExternal Self )
    {
      return TObjectHelper.ClassParent( Self );
    }

    public static Type ClassInfo( MetaEExternal Self )
    {
      return TObjectHelper.ClassInfo( Self );
    }

    public static bool InheritsFrom( MetaEExternal Self, Borland.Delphi.b AClass )
    {
      return TObjectHelper.InheritsFrom( Self, AClass );
    }

    public static MemberInfo MethodAddress( MetaEExternal Self, [In] string AName )
    {
      return TObjectHelper.MethodAddress( Self, AName );
    }

    public static string MethodName( MetaEExternal Self, MemberInfo ACode )
    {
      return TObjectHelper.MethodName( Self, ACode );
    }

    public object FieldAddress( [In] string AName )
    {
      return TObjectHelper.FieldAddress( this, AName );
    }

    public void Dispatch( ref object Message )
    {
      TObjectHelper.Dispatch( this, ref Message );
    }
    /// <summary>
    /// Ensures the SysUtils unit's class constructor has executed before the first EExternal is
    /// constructed or any of its static members is used.
    /// </summary>
    static EExternal()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Borland.Vcl.Units.SysUtils).TypeHandle );
    }

    #region Constructors
    public EExternal() { }
    public EExternal(string message) : base(message) { }
    public EExternal(string message, Exception innerException) : base(message, innerException) { }
    #endregion Constructors
  }

  [TUnitName("Borland.Vcl.SysUtils")]
  public class EExternalException : EExternal
  {
    [ComVisibleAttribute(false)]
    [CLSCompliantAttribute(false)]
    public class MetaEExternalException : EExternal.MetaEExternal
    {
      /// <summary>
      /// Hides the inherited Instance, so MetaEExternalException.Instance and
      /// MetaEExternal.Instance are two separate objects.
      /// </summary>
      public new static EExternalException.MetaEExternalException Instance;
      public MetaEExternalException()
      {
        FInstanceTypeHandle = typeof(EExternalException).TypeHandle;
        // Reading EExternal.MetaEExternal.Instance runs that metaclass's class constructor first
        // if it has not yet run, so the parent link receives the shared EExternal metaclass.
        FClassParent = EExternal.MetaEExternal.Instance;
      }
      static MetaEExternalException()
      {
        Instance = new EExternalException.MetaEExternalException();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(EExternalException).TypeHandle );
      }
      /// <summary>
      /// These overloads hide the inherited ones with new instead of overriding them, so which one
      /// runs depends on the static type of the reference: through a reference typed as
      /// MetaEExternal the base versions run and build a plain EExternal.
      /// </summary>
      public new virtual object CreateInstance()
      {
        object e;
        EExternalException e1;
        e1 = new EExternalException(  );
        e = e1;
        return e;
      }
      public new virtual object CreateInstance( string message )
      {
        object e;
        EExternalException e1;
        e1 = new EExternalException( message );
        e = e1;
        return e;
      }
      public new virtual object CreateInstance( string message, Exception innerException )
      {
        object e;
        EExternalException e1;
        e1 = new EExternalException( message, innerException );
        e = e1;
        return e;
      }
    }

    /// <summary>
    /// The runtime runs each class constructor at most once, so triggering SysUtils from both
    /// exception types does not run it twice.
    /// </summary>
    static EExternalException()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Borland.Vcl.Units.SysUtils).TypeHandle );
    }

    #region Constructors
    public EExternalException() { }
    public EExternalException(string message) : base(message) { }
    public EExternalException(string message, Exception innerException) : base(message, innerException) { }
    #endregion Constructors
  }
}
