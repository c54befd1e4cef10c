// A stand-in for the questions website that the web dialog (WebAccess) calls. It is not the real
// site: it serves the question files of one folder as GetQs.asp (the list of files) and
// GetQs.asp?qname=NAME (that file's XML), so the dialog can be run and tested on this machine.
// The program keeps its site's address and reaches this server through http_proxy.
//
//   mono QuestionsSite.exe FOLDER [PORT [APPVERSION]]      (PORT 8080, APPVERSION 1.0.0 by default)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace QuestionsSite
{
    public class QuestionsSite
    {
        private HttpListener m_listener = new HttpListener();
        private string m_folder;
        private string m_appversion;

        public QuestionsSite(string folder, int port, string appversion)
        {
            m_folder = folder;
            m_appversion = appversion;
            // Any host name: the requests come through http_proxy with the site's own address.
            m_listener.Prefixes.Add("http://*:" + port + "/");
        }

        public void Start()
        {
            m_listener.Start();
            Thread server = new Thread(Serve);
            server.IsBackground = true;
            server.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;   // the listener was stopped
                }
                Answer(context);
            }
        }

        /// <summary>
        /// A page other than GetQs.asp, or a file name the folder does not hold, gets 404.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            string body = null;
            if (string.Equals(context.Request.Url.AbsolutePath, "/GetQs.asp", StringComparison.OrdinalIgnoreCase))
            {
                string qname = context.Request.QueryString["qname"];
                body = qname == null ? BuildQFilesList() : ReadQFile(qname);
            }
            if (body == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                byte[] data = new UTF8Encoding(false).GetBytes(body);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
            }
            context.Response.Close();
        }

        /// <summary>
        /// A root with the attribute applastversion, and a child for each file with its name
        /// (without .xml) and the language and label its own root carries.
        /// </summary>
        private string BuildQFilesList()
        {
            XmlDocument list = new XmlDocument();
            list.AppendChild(list.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = list.CreateElement("qfiles");
            root.SetAttribute("applastversion", m_appversion);
            foreach (string path in GetQFiles())
            {
                XmlDocument qfile = new XmlDocument();
                qfile.Load(path);
                XmlElement item = list.CreateElement("qfile");
                item.SetAttribute("name", Path.GetFileNameWithoutExtension(path));
                item.SetAttribute("language", qfile.DocumentElement.GetAttribute("language"));
                item.SetAttribute("label", qfile.DocumentElement.GetAttribute("label"));
                root.AppendChild(item);
            }
            list.AppendChild(root);
            return list.OuterXml;
        }

        private string ReadQFile(string qname)
        {
            foreach (string path in GetQFiles())
            {
                if (Path.GetFileNameWithoutExtension(path) == qname)
                    return File.ReadAllText(path);
            }
            return null;
        }

        private string[] GetQFiles()
        {
            string[] files = Directory.GetFiles(m_folder, "*.xml");
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: QuestionsSite.exe FOLDER [PORT [APPVERSION]]");
                return;
            }
            int port = args.Length > 1 ? Convert.ToInt32(args[1]) : 8080;
            string appversion = args.Length > 2 ? args[2] : "1.0.0";
            QuestionsSite site = new QuestionsSite(Path.GetFullPath(args[0]), port, appversion);
            site.Start();
            Console.WriteLine("Serving the question files of " + Path.GetFullPath(args[0]) + " on port " + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
