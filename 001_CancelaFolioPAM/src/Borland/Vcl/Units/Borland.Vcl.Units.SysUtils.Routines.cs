/*
 * Gives .NET versions of Delphi run-time routines. The Init and Get methods copy the OS version,
 * the path characters and the current culture's separators and patterns into public static fields,
 * and the routines below read some of those fields. StrToFloat and DateTimeToString take their
 * separators from FormatSettings, so GetFormatSettings has to run before they can use the
 * culture's values. The second namespace declares the enums, records and exception classes these
 * routines and their callers share, along with a reader-writer lock. In that namespace,
 * ExceptionHelper builds an exception from a class reference, with its message laid out by a small
 * Delphi-style Format.
 */
namespace Borland.Vcl.Units
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using Borland.Vcl;

    /// <summary>The rest of the SysUtils unit: its start-up helpers and the routines the pages call.</summary>
    public sealed partial class SysUtils
    {
        public static CultureInfo OverrideUICulture;
        /// <summary>
        /// Filled by InitPlatformId; Win32Platform holds the PlatformID enum value cast to int.
        /// </summary>
        public static int Win32Platform, Win32MajorVersion, Win32MinorVersion;
        /// <summary>
        /// Filled by InitFileChars; until it runs, each one holds '\0'.
        /// </summary>
        public static char PathDelim, DriveDelim, PathSep;
        /// <summary>
        /// A struct, so its strings stay null until GetFormatSettings copies the culture's values
        /// in; StrToFloat and DateTimeToString read it.
        /// </summary>
        public static TFormatSettings FormatSettings;

        static SysUtils()
        {
            uu();
        }

        /// <summary>
        /// Each field reflects the OS of the running process at the moment of the call.
        /// </summary>
        internal static void InitPlatformId()
        {
            OperatingSystem OS = Environment.OSVersion;
            Win32Platform = (int)OS.Platform;
            Win32MajorVersion = OS.Version.Major;
            Win32MinorVersion = OS.Version.Minor;
        }

        /// <summary>
        /// On Windows these give '\', ':' and ';'.
        /// </summary>
        internal static void InitFileChars()
        {
            PathDelim = Path.DirectorySeparatorChar;
            DriveDelim = Path.VolumeSeparatorChar;
            PathSep = Path.PathSeparator;
        }

        /// <summary>
        /// Takes a snapshot: a later change of CultureInfo.CurrentCulture is not seen until this
        /// runs again. Example: under a culture with ',' as decimal separator, StrToFloat then
        /// reads "1,5" as 1.5.
        /// </summary>
        internal static void GetFormatSettings()
        {
            CultureInfo C = CultureInfo.CurrentCulture;
            FormatSettings.DecimalSeparator = C.NumberFormat.NumberDecimalSeparator;
            FormatSettings.ThousandSeparator = C.NumberFormat.NumberGroupSeparator;
            FormatSettings.DateSeparator = C.DateTimeFormat.DateSeparator;
            FormatSettings.TimeSeparator = C.DateTimeFormat.TimeSeparator;
            FormatSettings.ShortDateFormat = C.DateTimeFormat.ShortDatePattern;
            FormatSettings.LongTimeFormat = C.DateTimeFormat.LongTimePattern;
        }

        /// <summary>Culture for a locale id written as decimal or $hex/0x-hex; null when it is none.</summary>
        internal static CultureInfo LocaleIDToCultureInfo(string AValue)
        {
            // AValue must not be null. Example: "$1F" and "0x1f" both parse as hex to 31, "  42 "
            // parses as decimal 42, and "$" alone leaves an empty string that fails to parse,
            // giving null.
            string S = AValue.Trim();
            int Id;
            bool Ok = S.StartsWith("$") || S.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.TryParse(S.Substring(S[0] == '$' ? 1 : 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Id)
                : int.TryParse(S, NumberStyles.Integer, CultureInfo.InvariantCulture, out Id);
            // The CultureInfo constructor throws CultureNotFoundException for an unknown id and
            // ArgumentOutOfRangeException for a negative one; both derive from ArgumentException,
            // so both end as null, like a parse failure.
            try { return Ok ? new CultureInfo(Id) : null; }
            catch (ArgumentException) { return null; }
        }

        /// <summary>Delphi's Trim: drops spaces and control characters at both ends.</summary>
        public static string Trim(string S)
        {
            // Unlike string.Trim, this cuts every char up to ' ', tabs and line breaks included,
            // but it keeps Unicode spaces above it; null turns into an empty string.
            if (S == null) return "";
            int I = 0, L = S.Length - 1;
            while (I <= L && S[I] <= ' ') I++;
            while (L >= I && S[L] <= ' ') L--;
            return S.Substring(I, L - I + 1);
        }

        public static int StrToInt(string S)
        {
            // Only a leading sign is allowed, so " -12 " gives -12 after Trim. "1,000" or "+ 1"
            // throw FormatException, and values past int's range throw OverflowException.
            return int.Parse(Trim(S), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        public static int StrToIntDef(string S, int Default)
        {
            int R;
            // Any text StrToInt would throw on returns Default instead; so does null, which Trim
            // turns into "".
            return int.TryParse(Trim(S), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out R) ? R : Default;
        }

        public static double StrToFloat(string S)
        {
            // A new NumberFormatInfo is culture-independent, so only the decimal separator comes
            // from FormatSettings. NumberStyles.Float allows a sign, an exponent and outer blanks
            // but no group separators, so "-1e3" gives -1000.
            NumberFormatInfo F = new NumberFormatInfo();
            F.NumberDecimalSeparator = FormatSettings.DecimalSeparator;
            return double.Parse(Trim(S), NumberStyles.Float, F);
        }

        public static Borland.Delphi.TDateTime StrToDateTime(string S)
        {
            // Parsing follows CultureInfo.CurrentCulture directly, not FormatSettings, and throws
            // FormatException for text it can't read; the DateTime converts to TDateTime on
            // return.
            return DateTime.Parse(Trim(S), CultureInfo.CurrentCulture);
        }

        public static string StringReplace(string S, string OldPattern, string NewPattern, TReplaceFlags Flags)
        {
            StringComparison Cmp = (Flags & TReplaceFlags.rfIgnoreCase) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            StringBuilder R = new StringBuilder();
            int From = 0, At;
            // An empty OldPattern skips the loop and returns S unchanged. The search resumes after
            // each replaced match, so replaced text is never rescanned: "aaa" with "aa"→"b" and
            // rfReplaceAll gives "ba". Without that flag, only the first match is replaced:
            // "a-b-c" with "-"→"+" gives "a+b-c".
            while (OldPattern.Length > 0 && (At = S.IndexOf(OldPattern, From, Cmp)) >= 0)
            {
                R.Append(S, From, At - From).Append(NewPattern);
                From = At + OldPattern.Length;
                if ((Flags & TReplaceFlags.rfReplaceAll) == 0) break;
            }
            // Copies the text after the last match, or all of S when nothing matched.
            return R.Append(S, From, S.Length - From).ToString();
        }

        /// <summary>
        /// Delphi's date format: d dd ddd dddd, m mm mmm mmmm (minutes right after h), yy yyyy, h hh,
        /// n nn, s ss, z zzz, am/pm, / and : as the locale separators, "..." and '...' literal.
        /// </summary>
        public static void DateTimeToString(ref string Result, string Format, Borland.Delphi.TDateTime ADateTime)
        {
            // Day and month names come from the current culture, but '/' and ':' print the
            // FormatSettings separators, so both sources must be set up.
            DateTime D = ADateTime;
            CultureInfo C = CultureInfo.CurrentCulture;
            StringBuilder R = new StringBuilder();
            // True only while the last letter token was h, so m or mm right after an hour prints
            // minutes; non-letters such as ':' leave it as it is.
            bool AfterHour = false;
            int I = 0;
            while (I < Format.Length)
            {
                char Ch = char.ToLowerInvariant(Format[I]);
                // N counts the run of the same letter, ignoring case, and that sets the token's
                // width: "dd" is N = 2, "dddd" is N = 4.
                int N = 1;
                while (I + N < Format.Length && char.ToLowerInvariant(Format[I + N]) == Ch) N++;
                switch (Ch)
                {
                    case 'd':
                        R.Append(N == 1 ? D.Day.ToString() : N == 2 ? D.Day.ToString("00") : N == 3 ? D.ToString("ddd", C) : D.ToString("dddd", C));
                        break;
                    case 'm':
                        // Example "hh:mm": hh prints the hour and sets AfterHour, ':' keeps it, so
                        // mm prints minutes; "mmm" after an hour still prints the month name,
                        // because minutes need N <= 2.
                        if (AfterHour && N <= 2) R.Append(D.Minute.ToString(N == 1 ? "0" : "00"));
                        else R.Append(N == 1 ? D.Month.ToString() : N == 2 ? D.Month.ToString("00") : D.ToString(N == 3 ? "MMM" : "MMMM", C));
                        break;
                    case 'y':
                        // yy prints the last two digits (a year ending in 07 prints "07"); any
                        // longer run, yyy included, prints four.
                        R.Append(N <= 2 ? (D.Year % 100).ToString("00") : D.Year.ToString("0000"));
                        break;
                    case 'h':
                        R.Append(D.Hour.ToString(N == 1 ? "0" : "00"));
                        break;
                    case 'n':
                        R.Append(D.Minute.ToString(N == 1 ? "0" : "00"));
                        break;
                    case 's':
                        R.Append(D.Second.ToString(N == 1 ? "0" : "00"));
                        break;
                    case 'z':
                        // z and zz print milliseconds without padding; zzz or longer pads them to
                        // three digits.
                        R.Append(D.Millisecond.ToString(N >= 3 ? "000" : "0"));
                        break;
                    case 'a':
                        // Only the whole "am/pm", in any case, is a token: it takes 5 chars and
                        // prints "am" before hour 12. Any other run of a is copied as literal
                        // text.
                        if (string.Compare(Format, I, "am/pm", 0, 5, true) == 0) { R.Append(D.Hour < 12 ? "am" : "pm"); N = 5; }
                        else R.Append(Format, I, N);
                        break;
                    case '/':
                        for (int K = 0; K < N; K++) R.Append(FormatSettings.DateSeparator);
                        break;
                    case ':':
                        for (int K = 0; K < N; K++) R.Append(FormatSettings.TimeSeparator);
                        break;
                    case '"':
                    case '\'':
                        // A literal ends at the next copy of its own quote char, so a ' inside
                        // "..." is kept. An unclosed quote runs to the end: End = Length makes N =
                        // Length + 1 - I, one past the end, which Math.Min below caps.
                        int End = Format.IndexOf(Format[I], I + 1);
                        if (End < 0) End = Format.Length;
                        R.Append(Format, I + 1, End - I - 1);
                        N = End + 1 - I;
                        break;
                    default:
                        R.Append(Format, I, N);
                        break;
                }
                // Runs after the switch, so the token just handled decides how the next m is read.
                if (char.IsLetter(Ch)) AfterHour = Ch == 'h';
                I += Math.Min(N, Format.Length - I);
            }
            Result = R.ToString();
        }
    }
}

namespace Borland.Vcl
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Borland.Delphi;

    public enum TMbcsByteType { mbSingleByte, mbLeadByte, mbTrailByte }
    public enum TLocaleOptions { loInvariantLocale, loUserLocale }
    public enum TFilenameCaseMatch { mkNone, mkExactMatch, mkSingleMatch, mkAmbiguous }
    public enum TFloatFormat { ffGeneral, ffExponent, ffFixed, ffNumber, ffCurrency }

    /// <summary>
    /// The values combine: rfReplaceAll | rfIgnoreCase (3) makes StringReplace replace every match
    /// without regard to case.
    /// </summary>
    [Flags]
    public enum TReplaceFlags { rfReplaceAll = 1, rfIgnoreCase = 2 }

    public struct TSysLocale
    {
        public int DefaultLCID, PriLangID, SubLangID;
        public bool FarEast, MiddleEast;
    }

    public struct TLangRec
    {
        public string FName;
        public int FLCID;
        public string FExt;
    }

    /// <summary>The languages (cultures) the system knows.</summary>
    public class TLanguages
    {
        private readonly TLangRec[] FSysLangs;
        public TLanguages()
        {
            // A snapshot of the specific cultures taken at construction; Count is their number and
            // does not change afterwards.
            System.Globalization.CultureInfo[] L = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
            FSysLangs = new TLangRec[L.Length];
            for (int I = 0; I < L.Length; I++)
            {
                FSysLangs[I].FName = L[I].DisplayName;
                FSysLangs[I].FLCID = L[I].LCID;
                FSysLangs[I].FExt = L[I].ThreeLetterWindowsLanguageName;
            }
        }
        public int Count { get { return FSysLangs.Length; } }
    }

    public struct TFormatSettings
    {
        public string DecimalSeparator, ThousandSeparator, DateSeparator, TimeSeparator, ShortDateFormat, LongTimeFormat;
    }

    public struct TSearchRec
    {
        public int Time, Attr;
        public long Size;
        public string Name;
    }

    public struct TTimeStamp
    {
        public int Time, Date;
    }

    /// <summary>Builds an exception of the class a class reference names, with a Delphi-formatted message.</summary>
    public sealed class ExceptionHelper
    {
        public static Exception CreateFmt(b Self, string Msg, params object[] Args)
        {
            return Create(Self, Format(Msg, Args));
        }

        public static Exception CreateHelp(b Self, string Msg, int AHelpContext)
        {
            Exception E = Create(Self, Msg);
            // The help context travels in Exception.Data under the key "HelpContext".
            E.Data["HelpContext"] = AHelpContext;
            return E;
        }

        public static Exception CreateFmtHelp(b Self, string Msg, object[] Args, int AHelpContext)
        {
            return CreateHelp(Self, Format(Msg, Args), AHelpContext);
        }

        /// <summary>
        /// InstanceType must be an Exception type with a public constructor taking one string;
        /// otherwise Activator.CreateInstance throws or the cast fails.
        /// </summary>
        private static Exception Create(b Self, string Msg)
        {
            return (Exception)Activator.CreateInstance(Self.InstanceType, Msg);
        }

        /// <summary>Delphi's Format: %[index:][-][width][.prec]type with types d u x e f g n m s p, and %%.</summary>
        private static string Format(string Msg, object[] Args)
        {
            // Next is an argument cursor shared by all matches of one call. An index such as %1:
            // moves it, and each specifier then takes Args[Next] and advances, so "%1:s %s" uses
            // Args[1] and then Args[2]. Too few Args throw IndexOutOfRangeException.
            int Next = 0;
            return Regex.Replace(Msg, @"%(?:(\d+):)?(-)?(\d+)?(?:\.(\d+))?([dDuUxXeEfFgGnNmMsSpP%])", M =>
            {
                char T = char.ToLowerInvariant(M.Groups[5].Value[0]);
                // %% returns before Args is touched, so it uses up no argument.
                if (T == '%') return "%";
                if (M.Groups[1].Success) Next = int.Parse(M.Groups[1].Value);
                object A = Args[Next++];
                string P = M.Groups[4].Value;
                string S;
                switch (T)
                {
                    // Example: %.3d of 7 gives "007"; without a precision there is no zero
                    // padding.
                    case 'd': case 'u': S = Convert.ToInt64(A).ToString(P == "" ? "" : "D" + P); break;
                    case 'x': S = Convert.ToInt64(A).ToString("X" + P); break;
                    // Uses the current culture. Precision defaults to 2 for every type here except
                    // g. Example: "%5.2f" with 3.14159 formats with "F2" to "3.14", and the width
                    // then pads it to " 3.14"; m formats as currency ("C").
                    case 'e': case 'f': case 'g': case 'n': case 'm': S = Convert.ToDouble(A).ToString((T == 'm' ? "C" : T.ToString().ToUpperInvariant()) + (P == "" && T != 'g' ? "2" : P)); break;
                    // s and p print Convert.ToString of the argument, cut to the precision: "%.2s"
                    // with "abc" gives "ab".
                    default: S = Convert.ToString(A); if (P != "" && S.Length > int.Parse(P)) S = S.Substring(0, int.Parse(P)); break;
                }
                int W = M.Groups[3].Success ? int.Parse(M.Groups[3].Value) : 0;
                // Width only pads and never cuts; '-' pads on the right instead of the left.
                return M.Groups[2].Success ? S.PadRight(W) : S.PadLeft(W);
            });
        }
    }

    [TUnitName("Borland.Vcl.SysUtils")]
    public class EOSError : Exception
    {
        public int ErrorCode;
        public EOSError() { }
        public EOSError(string message) : base(message) { }
        public EOSError(string message, Exception innerException) : base(message, innerException) { }
    }

    [TUnitName("Borland.Vcl.SysUtils")]
    public class EAbort : Exception
    {
        public EAbort() { }
        public EAbort(string message) : base(message) { }
        public EAbort(string message, Exception innerException) : base(message, innerException) { }
    }

    public interface IReadWriteSync
    {
        void BeginRead();
        void EndRead();
        bool BeginWrite();
        void EndWrite();
    }

    /// <summary>Many readers or one writer at a time; a thread may re-enter.</summary>
    public class TMultiReadExclusiveWriteSynchronizer : IReadWriteSync
    {
        /// <summary>
        /// SupportsRecursion lets a thread take a lock it already holds. ReaderWriterLockSlim still
        /// throws LockRecursionException when a thread holding the read lock asks for the write
        /// lock, and each Begin must be matched by its End on the same thread.
        /// </summary>
        private readonly ReaderWriterLockSlim FLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public void BeginRead() { FLock.EnterReadLock(); }
        public void EndRead() { FLock.ExitReadLock(); }
        /// <summary>
        /// Blocks until the write lock is free, so it only ever returns true.
        /// </summary>
        public bool BeginWrite() { FLock.EnterWriteLock(); return true; }
        public void EndWrite() { FLock.ExitWriteLock(); }
    }
}
