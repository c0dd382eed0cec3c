/*
 * Declares TUtilidades, a class with no state of its own, together with its nested metaclass
 * MetaTUtilidades, whose shared Instance can build new TUtilidades objects. Static class-level
 * methods take the metaclass as Self and forward to TObjectHelper, while instance methods forward
 * this. Accessing the metaclass creates Instance, then forces TUtilidades's class constructor,
 * which runs the Utilidades unit's class constructor.
 */
namespace Utilidades
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using Borland.Vcl;

  // Utilidades.TUtilidades
  [TUnitName("Utilidades")]
  public class TUtilidades
  {
    [ComVisibleAttribute(false)]
    [CLSCompliantAttribute(false)]
    public class MetaTUtilidades : Borland.Delphi.b
    {
      /// <summary>
      /// Shared metaclass object, set before TUtilidades's class constructor is forced to run.
      /// </summary>
      public static TUtilidades.MetaTUtilidades Instance;
      public MetaTUtilidades()
      {
        FInstanceTypeHandle = typeof(TUtilidades).TypeHandle;
      }
      static MetaTUtilidades()
      {
        Instance = new TUtilidades.MetaTUtilidades();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(TUtilidades).TypeHandle );
      }
      /// <summary>
      /// Returns a new TUtilidades typed as object; the caller casts it.
      /// </summary>
      public virtual object CreateInstance()
      {
        object e;
        TUtilidades e1;
        e1 = new TUtilidades(  );
        e = e1;
        return e;
      }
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
    /// Takes the metaclass rather than an instance, so the class name can be read without creating
    /// a TUtilidades.
    /// </summary>
    public static string ClassName( MetaTUtilidades Self )
    {
      return TObjectHelper.ClassName( Self );
    }

    public static bool ClassNameIs( MetaTUtilidades Self, [In] string Name )
    {
      return TObjectHelper.ClassNameIs( Self, Name );
    }

    [return:  TAliasType(typeof( Borland.Delphi.b ))]
    public static Borland.Delphi.b ClassParent( MetaTUtilidades Self )
    {
      return TObjectHelper.ClassParent( Self );
    }

    public static Type ClassInfo( MetaTUtilidades Self )
    {
      return TObjectHelper.ClassInfo( Self );
    }

    public static bool InheritsFrom( MetaTUtilidades Self, Borland.Delphi.b AClass )
    {
      return TObjectHelper.InheritsFrom( Self, AClass );
    }

    public static MemberInfo MethodAddress( MetaTUtilidades Self, [In] string AName )
    {
      return TObjectHelper.MethodAddress( Self, AName );
    }

    public static string MethodName( MetaTUtilidades Self, MemberInfo ACode )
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
    /// Ensures the Utilidades unit's class constructor has run before the first TUtilidades is
    /// created or any of its static members is used.
    /// </summary>
    static TUtilidades()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(Utilidades.Units.Utilidades).TypeHandle );
    }

    /// <summary>
    /// Nothing to set up, since the class declares no instance fields.
    /// </summary>
    public TUtilidades()
    {
    }
  }
}
