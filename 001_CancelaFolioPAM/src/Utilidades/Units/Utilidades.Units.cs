/*
 * Builds a SQL connection string for the HDPAM catalog from application settings. Its static
 * constructor forces the Borland System type initializer to run and then calls the empty uv.
 */
namespace Utilidades.Units
{
    using System;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Microsoft.Win32;
    using System.Web;
    using System.Web.SessionState;
    using TMSWebControls;
    using System.Resources;
    using System.Drawing.Drawing2D;
    using FlexCel.Core;
    using FlexCel.Pdf;
    using System.Reflection.Emit;
    using System.Security.Cryptography;
    using System.Runtime.CompilerServices;
    using FlexCel.Report;
    using ExceptionAlias = System.Exception;

    /// <summary>Rutinas de uso comun</summary>
    public sealed class Utilidades
    {

        static Utilidades()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            uv();
        }

        /// <summary>Cadena de conexion a BASE base</summary>
        public static string CadenaCnx(string @base)
        {
            // When rt(base, "CNXBEXT") is nonzero the result is an empty string. Only a zero
            // result builds the string, taking user, server and password from the UsuarioBD,
            // ServidorBD and PasswordBD app settings. A missing key contributes nothing, since C#
            // concatenation treats null as empty.
            return (System.rt(@base, "CNXBEXT") != 0) ? "" : "user id=" + global::System.Configuration.ConfigurationManager.AppSettings["UsuarioBD"] + ";data source=\"" + global::System.Configuration.ConfigurationManager.AppSettings["ServidorBD"] + "\";persist security info=True;initial catalog=HDPAM;password=" + global::System.Configuration.ConfigurationManager.AppSettings["PasswordBD"];
        }

        /// <summary>
        /// Empty body; the static constructor calls it last.
        /// </summary>
        public static void uv() 
        {
        }

        private static class UnitTypes
        {
            private static TUtilidades TUtilidades;
        }

    }

}
