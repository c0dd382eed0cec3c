// Stand-in for the Delphi for .NET runtime: class references, TObject helpers, attributes and TDateTime.
namespace Borland.Delphi
{
  using System;
  using System.Reflection;

  [AttributeUsage(AttributeTargets.All)]
  public sealed class TUnitNameAttribute : Attribute
  {
    public readonly string UnitName;
    public TUnitNameAttribute(string AUnitName) { UnitName = AUnitName; }
  }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class TAliasTypeAttribute : Attribute
  {
    public readonly Type AliasType;
    public TAliasTypeAttribute(Type AType) { AliasType = AType; }
  }

  /// <summary>Marks a method as the handler of a message id for TObjectHelper.Dispatch.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class MessageMethodAttribute : Attribute
  {
    public readonly int ID;
    public MessageMethodAttribute(int AID) { ID = AID; }
  }

  /// <summary>Class reference (Delphi metaclass): one instance per class, naming the class it stands for.</summary>
  public class b
  {
    protected RuntimeTypeHandle FInstanceTypeHandle;
    protected b FClassParent;

    public Type InstanceType { get { return Type.GetTypeFromHandle(FInstanceTypeHandle); } }

    /// <summary>The class reference of a type: the static Instance of its nested metaclass, else a plain one.</summary>
    public static b ForType(Type T)
    {
      if (T == null) return null;
      foreach (Type N in T.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
        if (typeof(b).IsAssignableFrom(N))
        {
          FieldInfo F = N.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
          b R = F == null ? null : F.GetValue(null) as b;
          if (R != null && R.InstanceType == T) return R;
        }
      b P = new b();
      P.FInstanceTypeHandle = T.TypeHandle;
      return P;
    }

    internal b Parent()
    {
      if (FClassParent != null) return FClassParent;
      Type B = InstanceType.BaseType;
      return B == null ? null : ForType(B);
    }
  }

  /// <summary>TObject's methods for any .NET object, through reflection.</summary>
  public static class TObjectHelper
  {
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

    public static void Free(object Self)
    {
      IDisposable D = Self as IDisposable;
      if (D != null) D.Dispose();
    }

    public static b ClassType(object Self) { return b.ForType(Self.GetType()); }
    public static string ClassName(b Self) { return Self.InstanceType.Name; }
    public static bool ClassNameIs(b Self, string Name) { return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase); }
    public static b ClassParent(b Self) { return Self.Parent(); }
    public static Type ClassInfo(b Self) { return Self.InstanceType; }
    public static bool InheritsFrom(b Self, b AClass) { return AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType); }

    public static MemberInfo MethodAddress(b Self, string AName)
    {
      foreach (MethodInfo M in Self.InstanceType.GetMethods(All))
        if (string.Equals(M.Name, AName, StringComparison.OrdinalIgnoreCase)) return M;
      return null;
    }

    public static string MethodName(b Self, MemberInfo ACode)
    {
      return ACode != null && ACode.DeclaringType != null && ACode.DeclaringType.IsAssignableFrom(Self.InstanceType) ? ACode.Name : "";
    }

    /// <summary>The object held in the named field, nil when there is no such field.</summary>
    public static object FieldAddress(object Self, string AName)
    {
      FieldInfo F = Self.GetType().GetField(AName, All & ~BindingFlags.Static);
      return F == null ? null : F.GetValue(Self);
    }

    /// <summary>Calls the method marked with the message's Msg id (field or property "Msg"), else DefaultHandler.</summary>
    public static void Dispatch(object Self, ref object Message)
    {
      object Id = null;
      if (Message != null)
      {
        FieldInfo F = Message.GetType().GetField("Msg", All & ~BindingFlags.Static);
        PropertyInfo P = F == null ? Message.GetType().GetProperty("Msg", All & ~BindingFlags.Static) : null;
        Id = F != null ? F.GetValue(Message) : P != null ? P.GetValue(Message, null) : null;
      }
      object[] Args = { Message };
      for (Type T = Self.GetType(); Id != null && T != null; T = T.BaseType)
        foreach (MethodInfo M in T.GetMethods(All & ~BindingFlags.Static | BindingFlags.DeclaredOnly))
          foreach (MessageMethodAttribute A in M.GetCustomAttributes(typeof(MessageMethodAttribute), false))
            if (A.ID == Convert.ToInt32(Id))
            {
              M.Invoke(Self, Args);
              Message = Args[0];
              return;
            }
      MethodInfo H = Self.GetType().GetMethod("DefaultHandler", All & ~BindingFlags.Static);
      if (H != null) { H.Invoke(Self, Args); Message = Args[0]; }
    }
  }

  /// <summary>Delphi's TDateTime: a date and time, convertible to and from System.DateTime.</summary>
  public struct TDateTime
  {
    private DateTime FValue;
    public TDateTime(DateTime AValue) { FValue = AValue; }
    public static TDateTime Now() { return new TDateTime(DateTime.Now); }
    public static implicit operator DateTime(TDateTime D) { return D.FValue; }
    public static implicit operator TDateTime(DateTime D) { return new TDateTime(D); }
    public override string ToString() { return FValue.ToString(); }
  }
}

namespace Borland.Delphi.Design
{
  /// <summary>Design-time namespace of the runtime; pages import it but use nothing from it.</summary>
  internal static class DesignNamespace { }
}

namespace Borland.Vcl.Design.ClassDesigner
{
  /// <summary>Design-time namespace of the VCL; pages import it but use nothing from it.</summary>
  internal static class ClassDesignerNamespace { }
}
