// Stand-in for the Delphi for .NET runtime: the System unit class (Borland.Delphi.Units.System), only what the pages call.
namespace Borland.Delphi.Units
{
  /// <summary>Hook the VCL sets so the runtime can apply a locale override (SysUtils.InitLocaleOverride).</summary>
  public delegate void TVCLInitLocaleOverride();

  public sealed class System
  {
    /// <summary>Exception object of the last except block (Delphi's ExceptObject).</summary>
    public static object ov;
    public static bool TraditionalClassNames;
    public static TVCLInitLocaleOverride VCLInitLocaleOverride;

    /// <summary>String comparison behind Delphi's = and &lt;&gt; on strings: ordinal, case-sensitive, nil is ''.</summary>
    public static int rt(string S1, string S2)
    {
      return global::System.String.CompareOrdinal(S1 ?? "", S2 ?? "");
    }

    /// <summary>Delphi's Copy with a 0-based Index: out-of-range Index or Count give what is there ('' at worst).</summary>
    public static string sf(string S, int Index, int Count)
    {
      if (S == null) return "";
      if (Index < 0) Index = 0;
      if (Index >= S.Length || Count <= 0) return "";
      if (Count > S.Length - Index) Count = S.Length - Index;
      return S.Substring(Index, Count);
    }
  }
}
