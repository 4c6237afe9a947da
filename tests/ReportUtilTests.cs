/*
 * Checks that ReportUtil tokens round-trip. GetURL packs the static defaults, the current
 * request's user and the report into a token that Decrypt restores field by field. Encrypt and
 * Decrypt mirror each other. Decrypt also reads shorter plain text encrypted directly with
 * Encryptor. The first test sets the static defaults and HttpContext.Current before calling
 * GetURL.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Web;
using BMS.Facade;
using BMS.Facade.Data;
using BMS.Utils;
using Xunit;

namespace BMS.Facade.Tests
{
    public class ReportUtilTests
    {
        [Fact]
        public void GetURL_PacksDefaultsUserAndReport()
        {
            ReportUtil.SetDefaultProperties("http://localhost/reports", "domain", "s3cret pass", "svc");
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            context.User = new GenericPrincipal(new GenericIdentity("jdoe"), new string[0]);
            HttpContext.Current = context;
            ReportInfo info = new ReportInfo();
            info.Name = "Ward";
            info.Path = "/Reports/Ward";
            // The non-ASCII value checks that UTF-8 text survives encryption and decryption.
            info.Parameters = new Dictionary<string, string> { { "WardIen", "12" }, { "Specialty", "Médecine" } };

            string token = ReportUtil.GetURL(info);
            ReportUtil read = ReportUtil.Decrypt(token);

            // The token is Base64 cipher text, so the password must not show in it.
            Assert.DoesNotContain("s3cret pass", token);
            Assert.Equal("http://localhost/reports", read.ReportServerUrl);
            Assert.Equal("domain", read.Domain);
            Assert.Equal("s3cret pass", read.Password);
            Assert.Equal("svc", read.UserName);
            Assert.Equal("jdoe", read.UserId);
            Assert.Equal("Ward", read.ReportName);
            Assert.Equal("/Reports/Ward", read.ReportPath);
            Assert.Equal(info.Parameters, read.Parameters);

            // A null Parameters on the report is expected to decrypt to an empty dictionary, not
            // null.
            info.Parameters = null;
            Assert.Empty(ReportUtil.Decrypt(ReportUtil.GetURL(info)).Parameters);
        }

        [Fact]
        public void Decrypt_ReadsBackEncrypt()
        {
            // A new ReportUtil already has a Parameters dictionary, so Add works without setting
            // one.
            ReportUtil value = new ReportUtil();
            value.Domain = "d";
            value.Password = "p";
            value.ReportName = "n";
            value.ReportPath = "/p";
            value.ReportServerUrl = "http://localhost/r";
            value.UserId = "u";
            value.UserName = "un";
            value.Parameters.Add("a", "1");
            // An empty value must come back as "", unlike the value-less entry in the last test,
            // which reads as null.
            value.Parameters.Add("b", "");

            ReportUtil read = ReportUtil.Decrypt(ReportUtil.Encrypt(value));

            Assert.Equal(new[] { "d", "p", "n", "/p", "http://localhost/r", "u", "un" },
                new[] { read.Domain, read.Password, read.ReportName, read.ReportPath, read.ReportServerUrl, read.UserId, read.UserName });
            Assert.Equal(value.Parameters, read.Parameters);
        }

        [Fact]
        public void Decrypt_ShortTokenLeavesMissingFieldsNull()
        {
            // The plain text is newline-separated: Domain, Password, ReportName, ReportPath,
            // ReportServerUrl, UserId, UserName, then parameters. With only two lines, the later
            // fields stay null and Parameters is empty.
            ReportUtil read = ReportUtil.Decrypt(Encryptor.Encrypt("d\np"));
            Assert.Equal("p", read.Password);
            Assert.Null(read.ReportName);
            Assert.Null(read.UserName);
            Assert.Empty(read.Parameters);

            read = ReportUtil.Decrypt(Encryptor.Encrypt("d\np\nn\n/p\nurl\nu\nun\nlast"));
            // The eighth line "last" carries no value, so its key is expected with a null value.
            Assert.Null(read.Parameters["last"]);
        }
    }
}
