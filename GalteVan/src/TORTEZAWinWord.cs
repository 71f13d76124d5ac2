/*
 * Embeds a top-level window, found by the class name Opusapp and a given title, into pnlWord
 * through user32 calls, then trims its system menu. InsereWord must run first: it finds the handle
 * and stores it in wordWnd. OnResize later moves that window each time the panel is resized, so
 * the window's borders and caption fall outside the panel's visible area.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalteVan
{
    public partial class TORTEZAWinWord : UserControl
    {
        private Panel pnlWord;
        [DllImport("user32.dll")]
        public static extern int FindWindow(string strclassName, string strWindowName);
        [DllImport("user32.dll")]
        private static extern int SetParent(int hWndChild, int hWndNewParent);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        [DllImport("user32.dll")]
        private static extern bool MoveWindow(int hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);
        [DllImport("user32.dll")]
        private static extern int DrawMenuBar(int hWnd);
        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(int hMenu);
        [DllImport("user32.dll")]
        private static extern int GetSystemMenu(int hWnd, bool bRevert);
        [DllImport("user32.dll")]
        private static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);

        private const int MF_BYPOSITION = 0x00000400;
        private const int MF_REMOVE = 0x00001000;

        /// <summary>
        /// Handle of the embedded window. It is 0 until a window is found; once set, it is never
        /// searched for again, so later InsereWord calls reuse it.
        /// </summary>
        private int wordWnd = 0;
        private const int SWP_DRAWFRAME = 0x0020;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_HIDEWINDOW = 0x0080;
        private const int SWP_SHOWWINDOW = 0x0040;

        public TORTEZAWinWord()
        {
            InitializeComponent();
        }

        public void InsereWord(string nomeJanela)
        {
            if (wordWnd == 0)
                wordWnd = FindWindow("Opusapp", nomeJanela);
            if (wordWnd != 0)
            {
                SetParent(wordWnd, pnlWord.Handle.ToInt32());
            }
            // This runs even when no window was found. The embedded window is shown in the panel.
            SetWindowPos(wordWnd, pnlWord.Handle.ToInt32(), 0, 0, pnlWord.Bounds.Width, pnlWord.Bounds.Height, SWP_SHOWWINDOW);

            int iSysMenu = GetSystemMenu(wordWnd, false);
            if (iSysMenu > 0)
            {
                // Removes the last eight items of the system menu, working from the end toward the
                // start, so each removal leaves the positions still to be removed unchanged. With
                // ten items, positions 9 down to 2 are removed and positions 0 and 1 remain.
                int menuCount = GetMenuItemCount(iSysMenu);
                RemoveMenu(iSysMenu, menuCount - 1, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 2, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 3, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 4, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 5, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 6, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 7, MF_REMOVE | MF_BYPOSITION);
                RemoveMenu(iSysMenu, menuCount - 8, MF_REMOVE | MF_BYPOSITION);

                DrawMenuBar(wordWnd);
            }

        }

        private void pnlWord_Resize(object sender, EventArgs e)
        {
            OnResize();
        }

        public void OnResize()
        {
            int bdrW = SystemInformation.Border3DSize.Width;
            int bdrH = SystemInformation.Border3DSize.Height;
            int capH = SystemInformation.CaptionHeight;
            int wcapH = SystemInformation.ToolWindowCaptionHeight;

            // Skipped while the panel has zero width or height.
            if (pnlWord.Bounds.Width > 0 && pnlWord.Bounds.Height > 0)
            {
                // The window is placed up and to the left of the panel's origin and made larger
                // than the panel, so its frame and caption are clipped. For example, with 2 px 3D
                // borders, a 23 px caption, an 18 px tool caption and a 400 x 300 panel, it goes
                // to (-4, -27) with size 408 x 349.
                MoveWindow(wordWnd, -2 * bdrW,
                    -2 * bdrH - capH,
                    pnlWord.Bounds.Width + 4 * bdrW,
                    pnlWord.Bounds.Height + capH + 4 * bdrH + wcapH, true);
            }
        }

        /// <summary>
        /// Builds the panel in code. Its Resize hook calls OnResize, which keeps the embedded
        /// window fitted to the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlWord = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            this.pnlWord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWord.Location = new System.Drawing.Point(0, 0);
            this.pnlWord.Name = "pnlWord";
            this.pnlWord.Size = new System.Drawing.Size(231, 216);
            this.pnlWord.TabIndex = 0;
            this.pnlWord.Resize += new EventHandler(pnlWord_Resize);


            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlWord);
            this.Name = "TORTEZAWinWord";
            this.Size = new System.Drawing.Size(231, 216);
            this.ResumeLayout(false);
        }
    }
}
