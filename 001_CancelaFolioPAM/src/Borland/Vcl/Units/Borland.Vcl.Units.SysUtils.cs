/*
 * Sets Borland runtime globals at start-up and keeps one shared UI culture override for threads.
 * uu turns on TraditionalClassNames, hands InitLocaleOverride to System.VCLInitLocaleOverride,
 * then runs platform, file-character and format-setting setup in that order. InitLocaleOverride
 * reads a culture from Software\Borland\Locales, in the current-user hive or else the
 * local-machine hive, keyed by the executable path or by the key's default value. It caches the
 * result in the static OverrideUICulture and sets it as the calling thread's CurrentUICulture.
 */
namespace Borland.Vcl.Units
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Threading;
    using Borland.Delphi;
    using Microsoft.Win32;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using TMSWebControls;
    using Utilidades.Units;
    using System.Resources;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Globalization;
    using FlexCel.Core;
    using FlexCel.Pdf;
    using System.Reflection.Emit;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Runtime.CompilerServices;
    using FlexCel.Report;
    using ExceptionAlias = System.Exception;

    public sealed partial class SysUtils
    {

        /// <summary>
        /// The locale hook is assigned before InitPlatformId, InitFileChars and GetFormatSettings
        /// run.
        /// </summary>
        public static void uu()
        {
            Borland.Delphi.Units.System.TraditionalClassNames = true;
            Borland.Delphi.Units.System.VCLInitLocaleOverride = InitLocaleOverride;
            InitPlatformId();
            InitFileChars();
            GetFormatSettings();
        }

        private static class UnitTypes
        {
            private static TMbcsByteType TMbcsByteType;
            private static TSysLocale TSysLocale;
            private static TLangRec TLangRec;
            private static TLanguages TLanguages;
            private static TFormatSettings TFormatSettings;
            private static TLocaleOptions TLocaleOptions;
            private static System.IO.FileStream TOpenedFile;
            private static TSearchRec TSearchRec;
            private static TFilenameCaseMatch TFilenameCaseMatch;
            private static TFloatFormat TFloatFormat;
            private static TReplaceFlags TReplaceFlags;
            private static ExceptionHelper ExceptionHelper;
            private static TTimeStamp TTimeStamp;
            private static ushort[] TDayTable;
            private static EOSError EOSError;
            private static EAbort EAbort;
            private static IReadWriteSync IReadWriteSync;
            private static TMultiReadExclusiveWriteSynchronizer TMultiReadExclusiveWriteSynchronizer;
            private static TMultiReadExclusiveWriteSynchronizer TMREWSync;
            private static EExternal EExternal;
            private static EExternalException EExternalException;
        }

        /// <summary>
        /// Reads the registry only while OverrideUICulture is null. Once a culture is stored, later
        /// calls skip the lookup and only apply the stored culture to the calling thread.
        /// </summary>
        internal static void InitLocaleOverride()
        {
            if (OverrideUICulture == null)
            {
                // Borland uses the culture for each EXE. Since .NET only uses a per-thread culture, 
                // we have to step in when the thread is starting so that we can ignore the culture
                // settings from Windows and instead lookup from a Borland-specific location.
                try
                {
                    // Asserting read access to the whole registry lets the lookups below pass a
                    // stack walk even when callers lack that access. If the assert itself is
                    // refused with a SecurityException, the outer catch skips the registry
                    // entirely.
                    RegistryPermission RegistryPermission1 = new RegistryPermission(RegistryPermissionAccess.Read, "\\");
                    RegistryPermission1.Assert();
                    try
                    {
                        // The key is opened read-only. The current-user hive is tried first, and
                        // the local-machine hive only when the user key is absent.
                        RegistryKey bk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Borland\\Locales", false);
                        if (bk == null)
                        {
                            bk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Borland\\Locales", false);
                        }
                        if (bk != null)
                        {
                            // IsManaged is true when GetEntryAssembly returns null, as when an
                            // unmanaged host started the process. In that case the path of the
                            // process's main module is used as the value name.
                            bool IsManaged = Assembly.GetEntryAssembly() == null;
                            string ExePath;
                            if (IsManaged)
                            {
                                ExePath = Process.GetCurrentProcess().MainModule.FileName;
                            }
                            else
                            {
                                ExePath = System.Reflection.Assembly.GetEntryAssembly().Location;
                            }
                            // A value named after the full executable path wins. Otherwise the
                            // key's unnamed default value is read, which covers any executable
                            // without its own entry.
                            object Value = bk.GetValue(ExePath);
                            if (Value == null)
                            {
                                Value = bk.GetValue(string.Empty);
                            }
                            if (Value is string && Borland.Delphi.Units.System.rt(Value as string, "") != 0)
                            {
                                // LocaleIDToCultureInfo is tried only when IsManaged is true. In
                                // the other case, or when it yields null, the string is passed to
                                // CultureInfo as a culture name.
                                if (IsManaged)
                                {
                                    OverrideUICulture = LocaleIDToCultureInfo(Value as string);
                                }
                                if (OverrideUICulture == null)
                                {
                                    try
                                    {
                                        OverrideUICulture = new System.Globalization.CultureInfo(Value as string);
                                    }
                                    catch (ExceptionAlias ex)
                                    {
                                        // A culture name that CultureInfo rejects is swallowed
                                        // after unwrapping non-Exception throws. OverrideUICulture
                                        // then stays null, so the current-culture fallback below
                                        // applies.
                                        object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
                                        Borland.Delphi.Units.System.ov = E;
                                        Borland.Delphi.Units.System.ov = null;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs whether or not the lookup throws, so the assertion never outlives
                        // this block.
                        System.Security.CodeAccessPermission.RevertAssert();
                    }
                }
                catch (System.Security.SecurityException ex)
                {
                    Borland.Delphi.Units.System.ov = ex;
                    Borland.Delphi.Units.System.ov = null;
                    // We don't have permition to test the registry, so we just don't look at it
                }
                catch (ExceptionAlias ex)
                {
                    // Any other failure propagates with its stack kept. The fallback assignment is
                    // skipped, so OverrideUICulture stays null and the next call reads the
                    // registry again.
                    object E = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
                    Borland.Delphi.Units.System.ov = E;
                    throw;
                }

                // When nothing was found, the current UI culture is stored so that the null check
                // above skips future registry lookups. The stored culture is applied to the calling
                // thread on every call.
                if (OverrideUICulture == null)
                {
                    OverrideUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                }
            }
            // Compared with Equals, so a culture that already matches is left in place.
            if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(OverrideUICulture))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = OverrideUICulture;
            }
        }

    }

}
