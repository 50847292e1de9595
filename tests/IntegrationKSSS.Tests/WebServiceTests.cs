/*
 * Runs the service in memory through WebApplicationFactory and checks POST /ksss against the
 * PostgreSQL database that LorriVioDbContext opens. Each test first recreates the two test users,
 * and each post first deletes any rows for its specification number, so leftovers from earlier
 * runs never meet the assertions. One test traces a form of keyed fields into rows, and another
 * checks that bad credentials get 401 and no rows. A last class checks AES decryption with the
 * service's key and IV.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using IntegrationKSSS.WebService.Infrastructure.Cryptography;
using IntegrationKSSS.WebService.Infrastructure.Data;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace IntegrationKSSS.Tests
{
    /// <summary>
    /// The service as Program.cs joins it, on the PostgreSQL database that appsettings.json names.
    /// </summary>
    public class WebServiceTests : IClassFixture<WebApplicationFactory<Program>>
    {
        private const string Login = "ksss_test";
        private const string Password = "ksss_secret";
        private const string OtherLogin = "ksss_other";

        private readonly HttpClient _client;

        public WebServiceTests(WebApplicationFactory<Program> factory)
        {
            _client = factory.CreateClient();
            using var db = new LorriVioDbContext();
            // ExecuteSql turns each interpolated value into a SQL parameter. Deleting first lets
            // every test insert the same users again.
            db.Database.ExecuteSql($"DELETE FROM fritomes3_ent2.rndt_user WHERE login IN ({Login}, {OtherLogin})");
            db.Database.ExecuteSql($"DELETE FROM fritomes3_ent2.sys_user WHERE login IN ({Login}, {OtherLogin})");
            // VALUES are positional: the login alone goes into rndt_user, and the login and
            // password into sys_user. The password of ksss_other feeds one of the 401 cases.
            db.Database.ExecuteSql($"INSERT INTO fritomes3_ent2.rndt_user VALUES ({Login}), ({OtherLogin})");
            db.Database.ExecuteSql($"INSERT INTO fritomes3_ent2.sys_user VALUES ({Login}, {Password}), ({OtherLogin}, 'other_secret')");
        }

        [Fact]
        public async Task PostKsss_ByKnownUser_WritesSpecificationCardsAndElements()
        {
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{Login}:{Password}"));
            var response = await PostKsss(900001, $"Basic {credentials}");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Success is 200 with a JSON empty string as the body.
            Assert.Equal("\"\"", await response.Content.ReadAsStringAsync());
            using var db = new LorriVioDbContext();
            var specification = db.RndtSp.Single(r => r.SP == 900001);
            // Each column traces to a form key: SP_VERSION comes from sp_record_version,
            // DESCRIPTION from sp_description, SS from ss_dev and LAST_COMMENT from
            // sp_last_comments. ALLOW_MODIFY and ACTIVE are expected as '1'.
            Assert.Equal((1m, "Масло", 2m, '1', '1', "первая"), (specification.SP_VERSION, specification.DESCRIPTION,
                specification.SS, specification.ALLOW_MODIFY, specification.ACTIVE, specification.LAST_COMMENT));
            var cards = db.RndtSpIc.Where(r => r.SP == 900001).ToDictionary(c => c.IC, c => c.IC_SHORT_DESC);
            // Cards are named by their key, not by the value Card 101. ic101 takes IP_VERSION 3
            // from at101, and ic102, with no at102, gets 1.
            Assert.Equal(new[] { "ic101 3", "ic102 1" },
                db.RndtSpIc.Where(r => r.SP == 900001).AsEnumerable().Select(c => $"{c.IC_SHORT_DESC} {c.IP_VERSION}").Order());
            // table_101 splits on $$ into entries and on && into name and value, so
            // Density&&0.85$$Color&&red becomes two elements of ic101. Order() makes the check
            // independent of row order.
            Assert.Equal(new[] { "ic101 Color=red", "ic101 Density=0.85", "ic102 Volume=4" },
                db.RndtSpIi.Where(r => r.SP == 900001).AsEnumerable().Select(e => $"{cards[e.IC]} {e.II_SHORT_DESC}={e.IIVALUE}").Order());
        }

        [Theory]
        [InlineData(null)]
        [InlineData("Basic !not-base64!")]
        [InlineData("Basic a3Nzc190ZXN0Ondyb25n")] // ksss_test:wrong
        [InlineData("Basic a3Nzc190ZXN0Om90aGVyX3NlY3JldA==")] // ksss_test:other_secret, ksss_other's password
        public async Task PostKsss_WithoutValidCredentials_Answers401AndWritesNothing(string authorization)
        {
            var response = await PostKsss(900002, authorization);

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            using var db = new LorriVioDbContext();
            Assert.False(db.RndtSp.Any(r => r.SP == 900002));
        }

        private Task<HttpResponseMessage> PostKsss(decimal sp, string authorization)
        {
            // Each post starts from no rows for its specification, whatever an earlier run left.
            using (var db = new LorriVioDbContext())
            {
                // Elements and cards are deleted before their specification row. ExecuteDelete
                // sends each as one DELETE without loading entities.
                db.RndtSpIi.Where(r => r.SP == sp).ExecuteDelete();
                db.RndtSpIc.Where(r => r.SP == sp).ExecuteDelete();
                db.RndtSp.Where(r => r.SP == sp).ExecuteDelete();
            }
            var request = new HttpRequestMessage(HttpMethod.Post, "/ksss")
            {
                Content = JsonContent.Create(new Dictionary<string, string>
                {
                    ["ss_dev"] = "2",
                    ["sp_record_id"] = $"{sp}",
                    ["sp_record_version"] = "1",
                    ["sp_description"] = "Масло",
                    ["sp_last_comments"] = "первая",
                    ["ic101"] = "Card 101",
                    ["at101"] = "3",
                    ["table_101"] = "Density&&0.85$$Color&&red",
                    ["ic102"] = "Card 102",
                    ["table_102"] = "Volume&&4"
                })
            };
            // A null value sends no header, which is the first unauthorized case.
            if (authorization != null)
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(authorization);
            }
            return _client.SendAsync(request);
        }
    }

    public class AesExtensionTests
    {
        [Fact]
        public void DecryptString_GivesBackTheTextEncryptedWithTheServiceKey()
        {
            using var aes = Aes.Create();
            // Aes.Key takes the UTF-8 bytes of the service key, which must come to 16, 24 or 32
            // bytes. EncryptCbc pads with PKCS7 by default, and DecryptString must reverse it.
            aes.Key = Encoding.UTF8.GetBytes(AesConfiguration.Key);
            var cipherText = Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes("Секретный текст"), AesConfiguration.IV));

            Assert.Equal("Секретный текст", cipherText.DecryptString(AesConfiguration.Key, AesConfiguration.IV));
        }
    }
}
