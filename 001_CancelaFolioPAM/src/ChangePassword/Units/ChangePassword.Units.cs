/*
 * When ChangePassword is first used, its static constructor runs the Borland System and then
 * SysUtils type initializers, then calls wc, whose body is empty.
 */
namespace ChangePassword.Units
{
    using System;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Microsoft.Win32;
    using System.Web;
    using System.Web.SessionState;
    using TMSWebControls;
    using Utilidades.Units;
    using System.Resources;
    using System.Drawing.Drawing2D;
    using FlexCel.Core;
    using FlexCel.Pdf;
    using System.Reflection.Emit;
    using System.Security.Cryptography;
    using System.Runtime.CompilerServices;
    using FlexCel.Report;
    using ExceptionAlias = System.Exception;

    public sealed class ChangePassword
    {

        static ChangePassword()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            // This comes after the System call, so System's initializer has already been triggered
            // when SysUtils is initialized.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            wc();
        }

        /// <summary>
        /// Empty body; nothing follows it in the static constructor.
        /// </summary>
        public static void wc() 
        {
        }

        private static class UnitTypes
        {
            private static TWebForm7 TWebForm7;
        }

    }

}
