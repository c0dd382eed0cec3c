/*
 * When WebForm2 is first used, its static constructor forces the Borland System type initializer
 * to run, then calls the empty uw.
 */
namespace WebForm2.Units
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

    public sealed class WebForm2
    {

        static WebForm2()
        {
            // RunClassConstructor runs System's static constructor only if it has not run yet, so
            // it is triggered before uw.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            uw();
        }

        /// <summary>
        /// Empty body; the call returns at once.
        /// </summary>
        public static void uw() 
        {
        }

        private static class UnitTypes
        {
            private static TWebForm2 TWebForm2;
        }

    }

}
