// Stand-in for the maker's licence server, which cannot be had here. It listens on this machine and answers every
// licence request with a refusal: it grants nothing, whatever is asked. Start it with
//   dotnet run --project stubs/LicenseServer [prefix]
// (default prefix http://localhost:5171/) and point the program at it with DA_LICENSE_URL.
using System;
using System.Net;
using System.Text;

var prefix = args.Length > 0 ? args[0] : "http://localhost:5171/";
using var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine($"Licence server stand-in listening on {prefix}: every request is refused.");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    byte[] body = Encoding.UTF8.GetBytes("refused");
    context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
    context.Response.ContentType = "text/plain";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}
