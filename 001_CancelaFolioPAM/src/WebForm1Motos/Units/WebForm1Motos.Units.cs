/*
 * When WebForm1Motos is first used, its static constructor runs the System, SysUtils and WebForm2
 * type initializers in that order, then calls wk, whose body is empty.
 */
namespace WebForm1Motos.Units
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

    public sealed class WebForm1Motos
    {

        static WebForm1Motos()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            // WebForm2's own static constructor asks for System again, which is already done by
            // this point, and then calls its empty uw.
            RuntimeHelpers.RunClassConstructor(typeof(WebForm2.Units.WebForm2).TypeHandle);
            wk();
        }

        /// <summary>
        /// Empty body; it runs after all three initializers.
        /// </summary>
        public static void wk() 
        {
        }

        private static class UnitTypes
        {
            private static TWebForm1 TWebForm1;
        }

    }

}
