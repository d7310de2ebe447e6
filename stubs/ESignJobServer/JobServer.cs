// Stand-in for the e-signature job web service, a server that cannot be had here. It answers the
// program's SOAP 1.1 client proxy (GetJobs, GetJob, UploadJob, RejectJob, UploadJobEdits,
// Authenticate) over HttpListener on 127.0.0.1 and keeps everything as plain files in a data
// folder: users.txt, jobs.txt (owner, state and the 30 job list columns, tab separated),
// documents/<xref file id>.<ext>, signed/<job id>.<ext> and log.txt, where what the program sent
// can be read afterwards.
// Usage: ESignJobServer.exe [port] [data folder]; a data folder that does not exist yet is
// filled with the sample data shipped beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using BeldaNex.Services.ESignature.ESignJobSvc;

namespace ESignJobServer
{
    public class JobServer
    {
        public const int DefaultPort = 8731;
        private const string soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string serviceNs = "http://tempuri.org/";
        // jobs.txt fields: owner, state, then the job list columns
        private const int owner = 0, state = 1, jobId = 2, jobName = 3, xrefFileId = 2 + 16;

        private HttpListener listener = new HttpListener();
        private string folder;

        public JobServer(int port, string folder)
        {
            this.folder = folder;
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "esign-data");
            if (!Directory.Exists(folder))
                CopySampleData(folder);
            new JobServer(port, folder).Start();
            Console.WriteLine("Job service stand-in on http://127.0.0.1:{0}/, data in {1}", port, folder);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void CopySampleData(string target)
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }

        public void Start()
        {
            listener.Start();
            Thread serving = new Thread(Serve);
            serving.IsBackground = true;
            serving.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer(context);
            }
        }

        /// <summary>
        /// Reads the call from the SOAP body and answers it, or answers a SOAP fault.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            StringWriter text = new StringWriter();
            XmlWriter writer = XmlWriter.Create(text);
            writer.WriteStartElement("soap", "Envelope", soapNs);
            writer.WriteStartElement("soap", "Body", soapNs);
            try
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement call = null;
                foreach (XmlNode node in request.GetElementsByTagName("Body", soapNs)[0].ChildNodes)
                    call = call ?? node as XmlElement;
                StringWriter result = new StringWriter();
                XmlWriter resultWriter = XmlWriter.Create(result, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment });
                lock (this)
                {
                    Call(call, resultWriter);
                }
                resultWriter.Flush();
                writer.WriteStartElement(call.LocalName + "Response", serviceNs);
                writer.WriteRaw(result.ToString());
                writer.WriteEndElement();
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                writer.WriteStartElement("soap", "Fault", soapNs);
                writer.WriteElementString("faultcode", "soap:Server");
                writer.WriteElementString("faultstring", e.Message);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Flush();
            byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private void Call(XmlElement call, XmlWriter result)
        {
            string operation = call.LocalName;
            switch (operation)
            {
                case "GetJobs":
                    JobsList list = new JobsList();
                    foreach (string[] job in ReadJobs())
                        if (job[owner] == Param(call, "userObjectId") && job[state] == "pending")
                            list.GetEsignJobListv2.Rows.Add(new List<string>(job).GetRange(jobId, 30).ToArray());
                    result.WriteStartElement("GetJobsResult", serviceNs);
                    list.WriteXmlSchema(result);
                    list.WriteXml(result, System.Data.XmlWriteMode.DiffGram);
                    result.WriteEndElement();
                    break;
                case "GetJob":
                    string[] wanted = FindJob(call, "xrefFileId", xrefFileId);
                    string document = wanted == null || wanted[owner] != Param(call, "userObjectId") ? null : DocumentPath(wanted[xrefFileId]);
                    result.WriteElementString("GetJobResult", serviceNs,
                        document == null ? "" : Convert.ToBase64String(File.ReadAllBytes(document)));
                    break;
                case "UploadJob":
                    string[] signed = PendingJob(call);
                    string signedPath = Path.Combine(folder, "signed", signed[jobId] + Path.GetExtension(DocumentPath(signed[xrefFileId])));
                    Directory.CreateDirectory(Path.GetDirectoryName(signedPath));
                    File.WriteAllBytes(signedPath, Convert.FromBase64String(Param(call, "bits")));
                    Record(signed, "signed", string.Format("signed by user {0}, {1}, stored as {2}",
                        Param(call, "userObjectId"), Param(call, "approval"), signedPath.Substring(folder.Length + 1)));
                    break;
                case "RejectJob":
                    string[] rejected = PendingJob(call);
                    Record(rejected, "rejected", "rejected: " + Param(call, "comments"));
                    break;
                case "UploadJobEdits":
                    string[] edited = PendingJob(call);
                    int newId = 0;
                    foreach (string[] job in ReadJobs())
                        newId = Math.Max(newId, int.Parse(job[xrefFileId]) + 1);
                    string extension = Path.GetExtension(DocumentPath(edited[xrefFileId]));
                    File.WriteAllBytes(Path.Combine(folder, "documents", newId + extension), Convert.FromBase64String(Param(call, "bits")));
                    edited[xrefFileId] = newId.ToString();
                    Record(edited, "pending", string.Format("edits by user {0} stored as version {1}", Param(call, "userObjectId"), newId));
                    break;
                case "Authenticate":
                    bool matches = false;
                    foreach (string line in File.ReadAllLines(Path.Combine(folder, "users.txt")))
                    {
                        string[] user = line.Split('\t');
                        matches |= !line.StartsWith("#") && user[0] == Param(call, "userId") && user[1] == Param(call, "password");
                    }
                    result.WriteElementString("AuthenticateResult", serviceNs, matches ? "true" : "false");
                    break;
                default:
                    throw new InvalidOperationException("Unknown operation " + operation);
            }
        }

        private static string Param(XmlElement call, string name)
        {
            XmlElement param = call[name, serviceNs];
            return param == null ? "" : param.InnerText;
        }

        private List<string[]> ReadJobs()
        {
            List<string[]> jobs = new List<string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(folder, "jobs.txt")))
                if (!line.StartsWith("#") && line.Trim().Length > 0)
                    jobs.Add(line.Split('\t'));
            return jobs;
        }

        private string[] FindJob(XmlElement call, string param, int field)
        {
            foreach (string[] job in ReadJobs())
                if (job[field] == Param(call, param))
                    return job;
            return null;
        }

        private string[] PendingJob(XmlElement call)
        {
            string[] job = FindJob(call, "jobId", jobId);
            if (job == null || job[state] != "pending")
                throw new InvalidOperationException("There is no pending job " + Param(call, "jobId") + ".");
            return job;
        }

        private string DocumentPath(string xrefId)
        {
            string[] found = Directory.GetFiles(Path.Combine(folder, "documents"), xrefId + ".*");
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Writes the job back with its new state and appends what happened to log.txt.
        /// </summary>
        private void Record(string[] changed, string newState, string what)
        {
            string path = Path.Combine(folder, "jobs.txt");
            List<string> lines = new List<string>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] job = line.Split('\t');
                if (!line.StartsWith("#") && job.Length > jobId && job[jobId] == changed[jobId])
                {
                    changed[state] = newState;
                    lines.Add(string.Join("\t", changed));
                }
                else
                    lines.Add(line);
            }
            File.WriteAllLines(path, lines.ToArray());
            File.AppendAllText(Path.Combine(folder, "log.txt"), string.Format("{0:s} job {1} ({2}) {3}{4}",
                DateTime.Now, changed[jobId], changed[jobName], what, Environment.NewLine));
        }
    }
}
