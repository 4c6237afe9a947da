/*
 * Sets default report-server settings, stands up a signed-in web request, builds a ward report
 * with one parameter per ward field, turns it into a token with ReportUtil.GetURL and prints each
 * field ReportUtil.Decrypt reads back. The defaults and HttpContext.Current are set before GetURL
 * because the token carries the server settings and the request's user name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Web;
using BMS.Facade;
using BMS.Facade.Data;

namespace Example
{
    /// <summary>
    /// Makes a ward report's token for a signed-in user and reads it back.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // Arguments are server URL, domain, password and service user name; after decryption
            // they come back as ReportServerUrl, Domain, Password and UserName.
            ReportUtil.SetDefaultProperties("http://localhost/ReportServer", "HOSPITAL", "report-pass", "reportsvc");

            // Stands for the web server's request: a signed-in user on localhost.
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/Ward.aspx", ""), new HttpResponse(new StringWriter()));
            // The identity name is what reappears as UserId after decryption; the empty role list
            // plays no part.
            context.User = new GenericPrincipal(new GenericIdentity("nurse.jones"), new string[0]);
            HttpContext.Current = context;

            VistaWard ward = new VistaWard();
            ward.VisnName = "VISN 5";
            ward.VisnIen = 5;
            ward.FacilityName = "Main Hospital";
            ward.FacilityIen = 512;
            ward.WardName = "3 West";
            ward.WardIen = 42;
            ward.Specialty = "Medicine";

            ReportInfo report = new ReportInfo();
            report.Name = "Ward Occupancy";
            report.Path = "/Reports/WardOccupancy";
            // A new ReportInfo leaves Parameters null, so the dictionary must exist before any
            // Add.
            report.Parameters = new Dictionary<string, string>();
            report.Parameters.Add("VisnName", ward.VisnName);
            // Numbers go in as text, so WardIen 42 is stored as "42".
            report.Parameters.Add("VisnIen", ward.VisnIen.ToString());
            report.Parameters.Add("FacilityName", ward.FacilityName);
            report.Parameters.Add("FacilityIen", ward.FacilityIen.ToString());
            report.Parameters.Add("WardName", ward.WardName);
            report.Parameters.Add("WardIen", ward.WardIen.ToString());
            report.Parameters.Add("Specialty", ward.Specialty);

            string token = ReportUtil.GetURL(report);
            Console.WriteLine("Token: " + token);

            // Decrypt rebuilds a ReportUtil object from the token rather than returning plain
            // text.
            ReportUtil read = ReportUtil.Decrypt(token);
            Console.WriteLine("ReportServerUrl: " + read.ReportServerUrl);
            Console.WriteLine("Domain: " + read.Domain);
            Console.WriteLine("Password: " + read.Password);
            Console.WriteLine("UserName: " + read.UserName);
            Console.WriteLine("UserId: " + read.UserId);
            Console.WriteLine("ReportName: " + read.ReportName);
            Console.WriteLine("ReportPath: " + read.ReportPath);
            // Parameters return as a dictionary equal to the one packed into the token.
            foreach (KeyValuePair<string, string> parameter in read.Parameters)
            {
                Console.WriteLine(parameter.Key + ": " + parameter.Value);
            }
        }
    }
}
