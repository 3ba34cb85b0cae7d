/*
 * Opens each message box of both libraries and closes it through its default button. For each box
 * it checks the caption shown and, for questions, the answer that button gives.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using P = PelsaTec.Language;
using X = ixmedex.Language;

namespace Language.Tests
{
    public class DialogTests
    {
        /// <summary>Runs show, presses the open box's default (focused) button and returns the box's caption.</summary>
        static string PressDefault(Action show)
        {
            string caption = null;
            using (var timer = new Timer { Interval = 200 })
            {
                // show() blocks in the modal box's own message loop, so this Tick runs inside that
                // loop. Stopping the timer first makes it fire once, and the newest entry of
                // OpenForms is taken to be the box.
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Form box = Application.OpenForms[Application.OpenForms.Count - 1];
                    caption = box.Text;
                    ((Button)box.ActiveControl).PerformClick();
                };
                // The timer has to start before show(), which returns only after the box is
                // closed.
                timer.Start();
                show();
            }
            return caption;
        }

        [Fact]
        public void BothPartsShowTheirDialogs()
        {
            P.LanguageProvider.LoadLanguage(Path.GetDirectoryName(typeof(P.MSG).Assembly.Location));
            X.LanguageControl.LoadLanguage(Path.GetDirectoryName(typeof(X.MSG).Assembly.Location));
            // Both flags start true, so only a box that really returned false passes the checks
            // below; pressing the default button is expected to answer no.
            bool pYes = true, xYes = true;
            Assert.Equal("确认", PressDefault(() => pYes = P.MSG.AskQuestion("MSG_EXIT", "Main.xml")));
            Assert.Equal("确认", PressDefault(() => xYes = X.MSG.AskQuestion("MSG_EXIT", "Msg.xml")));
            Assert.False(pYes);
            Assert.False(xYes);
            Assert.Equal("Warning", PressDefault(() => P.MSG.Warning("MSG_SAVED", "Main.xml")));
            Assert.Equal("Warning", PressDefault(() => X.MSG.Warning("MSG_SAVED", "Msg.xml")));
            Assert.Equal("Error", PressDefault(() => P.MSG.ShowError("MSG_SAVED", "Main.xml")));
            Assert.Equal("Error", PressDefault(() => X.MSG.ShowError("MSG_SAVED", "Msg.xml")));
            Assert.Equal("Informatrion", PressDefault(() => P.MSG.ShowInfo("MSG_SAVED", "Main.xml")));
            Assert.Equal("Informatrion", PressDefault(() => X.MSG.ShowInfo("MSG_SAVED", "Msg.xml")));
        }
    }
}
