/*
 * Chooses which window the program runs from its command-line arguments. A second argument of
 * "enviar" or "receber" with at least six arguments opens CysaFen with all of them. Otherwise the
 * first argument picks the form, and with no arguments the program creates a frmSincronizar and
 * runs the message loop with no main form.
 */
using System;
using System.Windows.Forms;

namespace TelveVo
{
    static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length > 0)
            {
                string parametro2 = "";
                if (args.Length > 1)
                {
                    parametro2 = args[1];
                }

                // With five or fewer arguments this case falls through to the choice by the first
                // argument.
                if (parametro2 == "enviar" || parametro2 == "receber")
                {
                    if (args.Length > 5)
                    {
                        Application.Run(new CysaFen(args));
                        return;
                    }
                }

                if (args[0] == "cysafen")
                {
                    Application.Run(new frmFenleniaSync());
                }
                else if (args[0] == "fw")
                {
                    Application.Run(new frmSincronizar());
                }
                else
                    Application.Run(new frmMelvavo(args[0], parametro2));
            }
            else
            {
                new TelveVo.frmSincronizar();

                // With no form given, closing a window does not end this loop.
                Application.Run();
            }
        }
    }
}
