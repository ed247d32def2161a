// Stand-in for the online rendering service: takes render jobs on localhost, keeps each job's model
// and parameters in a folder of its own and answers with the job's number. It renders nothing.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.WriteLine("usage: RenderService.exe PORT JOBS_FOLDER");
            return;
        }
        string folder = Directory.CreateDirectory(args[1]).FullName;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("Rendering service stand-in at http://localhost:{0}, jobs kept in {1}", args[0], folder);
        for (int job = Directory.GetDirectories(folder).Length + 1; ; job++)
        {
            HttpListenerContext context = listener.GetContext();
            NameValueCollection query = context.Request.QueryString;
            string jobFolder = Directory.CreateDirectory(Path.Combine(folder, "job" + job)).FullName;
            using (FileStream model = File.Create(Path.Combine(jobFolder, Path.GetFileName(query["model"] ?? "model"))))
                context.Request.InputStream.CopyTo(model);
            File.WriteAllLines(Path.Combine(jobFolder, "parameters.txt"), query.AllKeys.Select(key => key + "=" + query[key]));
            byte[] answer = Encoding.UTF8.GetBytes("Render job " + job + " received.");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
            Console.WriteLine("job {0}: {1}", job, jobFolder);
        }
    }
}
