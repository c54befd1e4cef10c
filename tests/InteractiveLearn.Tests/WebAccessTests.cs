/*
 * Drives the web dialog against local endpoints that every WebRequest reaches through the default
 * proxy: the questions site serving the site folder, a port with nothing listening, and a listener
 * that answers each request empty. Since webbut_Click shows the dialog modally and blocks, each
 * test first queues WhenShown timers that act on the dialog or a message box from inside that
 * modal loop, then clicks, then checks what was recorded. Each test clears the proxy in its
 * finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace InteractiveLearn.Tests
{
    /// <summary>
    /// The web dialog reaches its fixed site through a proxy on this machine, as http_proxy does
    /// for the program, where the website stand-in serves the question files.
    /// </summary>
    public class WebAccessTests : TrainerTest
    {
        static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, and the probe is stopped right
            // away so that the site or the proxy can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Clicks Download once the dialog has listed the site's file, after the timer's tick.
        /// </summary>
        static void ClickDownloadWhenListed()
        {
            WhenShown<WebAccess>(dialog =>
            {
                // Nothing is done until the site's single file is listed, so the check repeats on
                // later ticks.
                if (Get<ListView>(dialog, "QFileList").Items.Count != 1)
                    return false;
                // Returning true stops the timer, so the posted click happens only once.
                dialog.BeginInvoke(new MethodInvoker(Get<Button>(dialog, "Downloadbut").PerformClick));
                return true;
            });
        }

        /// <summary>
        /// The dialog of the started window, with its texts, as the web button hands it over.
        /// </summary>
        static WebAccess WebDialogOf(Form1 form)
        {
            WebAccess dialog = Get<WebAccess>(form, "m_webform");
            // The dialog is kept as a field of the window, and its labels are set here so that
            // methods called on it directly have them.
            dialog.m_lbls = Get<labels>(form, "m_labels");
            return dialog;
        }

        [Fact]
        public void AFileDownloadedFromTheSiteBecomesTheQuestionsFile()
        {
            int port = FreePort();
            QuestionsSite.QuestionsSite site = new QuestionsSite.QuestionsSite(SiteFolder, port, "1.0.0");
            site.Start();
            // Every WebRequest now goes through the local site, whatever host the dialog asks for.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            try
            {
                Form1 form = StartForm();
                // A file that can't be written is not taken as downloaded.
                WebAccess web = WebDialogOf(form);
                // A directory with the file's name makes writing the download fail.
                string folder = Path.Combine(WorkDir, "MotionEnglish.xml");
                Directory.CreateDirectory(folder);
                Assert.False((bool)Call(web, "DownloadQFile", "MotionEnglish"));
                Assert.Contains("MotionEnglish.xml", Get<Label>(web, "msglbl").Text);
                Directory.Delete(folder);

                // The click is queued first because webbut_Click returns only once the dialog
                // closes; by then the file is saved and its first question, Train: time by speed,
                // heads the list.
                ClickDownloadWhenListed();
                Call(form, "webbut_Click", null, null);
                Assert.True(File.Exists(Path.Combine(WorkDir, "MotionEnglish.xml")));
                Assert.Equal("Train: time by speed", Get<ListView>(form, "qslist").Items[0].Text);

                // The same file again is refused with a warning.
                string warned = null;
                // Three timers run during the second dialog: one clicks Download, one records and
                // closes the first modal box that is not the web dialog, and one closes the web
                // dialog once the warning is recorded and it is the only visible modal form.
                ClickDownloadWhenListed();
                WhenShown<Form>(box =>
                {
                    if (box is WebAccess)
                        return false;
                    warned = box.Text;
                    box.DialogResult = DialogResult.OK;
                    return true;
                });
                WhenShown<WebAccess>(dialog =>
                {
                    if (warned == null || Application.OpenForms.Cast<Form>().Count(f => f.Modal && f.Visible) > 1)
                        return false;
                    dialog.Close();
                    return true;
                });
                Call(form, "webbut_Click", null, null);
                Assert.Equal("iTrainer - file exists", warned);
            }
            finally
            {
                site.Stop();
                WebRequest.DefaultWebProxy = null;
            }
        }

        [Fact]
        public void ASiteErrorIsShownInTheDialog()
        {
            // Nothing listens on a freshly freed port, so the connection fails.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", FreePort());
            try
            {
                Form1 form = StartForm();
                string shown = null;
                // The message is read on every tick until the failure text appears, and the test
                // then checks that it spans more than one line.
                WhenShown<WebAccess>(dialog =>
                {
                    shown = Get<Label>(dialog, "msglbl").Text;
                    if (!shown.StartsWith("Could not reach the website."))
                        return false;
                    dialog.Close();
                    return true;
                });
                Call(form, "webbut_Click", null, null);
                Assert.Contains(Environment.NewLine, shown);
            }
            finally
            {
                WebRequest.DefaultWebProxy = null;
            }
        }

        [Fact]
        public void AnEmptyAnswerOfTheSiteIsShownAsAnError()
        {
            int port = FreePort();
            HttpListener site = new HttpListener();
            // Each request is answered by closing its response with no body, and the loop ends
            // when closing the listener makes GetContext throw.
            site.Prefixes.Add("http://*:" + port + "/");
            site.Start();
            new Thread(() =>
            {
                try { while (true) site.GetContext().Response.Close(); }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            try
            {
                WebAccess dialog = WebDialogOf(StartForm());
                Label msglbl = Get<Label>(dialog, "msglbl");
                // The list is loaded without showing the dialog, and the empty answer gives the
                // English failure text; the failed download then returns false with a message that
                // starts differently, in Hebrew.
                Call(dialog, "LoadQlistFromWeb");
                Assert.StartsWith("Could not reach the website.", msglbl.Text);
                Assert.False((bool)Call(dialog, "DownloadQFile", "MotionEnglish"));
                Assert.StartsWith("בעיה בגישה לאתר.", msglbl.Text);
            }
            finally
            {
                // Closing the listener also ends the answering thread.
                site.Close();
                WebRequest.DefaultWebProxy = null;
            }
        }
    }
}
