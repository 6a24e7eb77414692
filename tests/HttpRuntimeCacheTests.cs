/*
 * Integration tests for the caches of ticket, component token, authorizer token and pre-auth code,
 * run against the configured PostgreSQL database. Each test starts from empty tables and cleared
 * cache keys, then seeds rows through parameterized SQL. Rows are later deleted or aged to show
 * whether a value came from the cache or from the database. Parallel runs are disabled because the
 * tests share tables, the process-wide HttpRuntime.Cache and a redirected Console.Error.
 */
using System;
using System.IO;
using System.Web;
using Npgsql;
using NewMem.Model;
using NewMem.utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NewMem.Cache.Tests
{
    public class HttpRuntimeCacheTests
    {
        /// <summary>
        /// This static initializer runs before the first instance is built, so settings are read
        /// before HttpRuntime is touched.
        /// </summary>
        private static readonly string ServerAppId = Commons.App("ServerAppId");

        public HttpRuntimeCacheTests()
        {
            // 先读配置再碰HttpRuntime(见Commons)
            Db("DELETE FROM WxResponseAuthorizerToken; DELETE FROM WxResponseComponentToken; DELETE FROM WxResponseAuthEventReceiveMSG");
            // Clears each listed key, including the company code used by the authorizer-token
            // test.
            foreach (string key in new[] { "ticket", "componentToken", "pre_auth_code", "O'Brien" })
            {
                HttpRuntime.Cache.Remove(key);
            }
        }

        private static void Db(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Commons.App("DBConnection")))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Values bind to @p0, @p1 and so on in order, so quotes in test data need no
                    // escaping here.
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void AuthorizerToken_DatabaseRowIsCached_QuotedCodeFound()
        {
            // The apostrophe tests how the lookup quotes the company code. After the row is
            // deleted the same token still comes back, which proves it was cached, while an
            // unknown code gives null.
            Db("INSERT INTO WxResponseAuthorizerToken VALUES (@p0, @p1)", "O'Brien", "tok");
            Assert.Equal("tok", AuthorizerAccessTokenCache.getAuthorizerAccessToken("O'Brien").authorizer_access_token);
            Db("DELETE FROM WxResponseAuthorizerToken");
            Assert.Equal("tok", AuthorizerAccessTokenCache.getAuthorizerAccessToken("O'Brien").authorizer_access_token);
            Assert.Null(AuthorizerAccessTokenCache.getAuthorizerAccessToken("nobody"));
        }

        [Fact]
        public void ComponentToken_UnexpiredCachedElseUnexpiredDatabaseRow()
        {
            Db("INSERT INTO WxResponseComponentToken VALUES (@p0, @p1, @p2, @p3)", ServerAppId, "db", 7200, DateTime.Now);
            Assert.Equal("db", CompontAccessTokenCache.getComponentToken().component_access_token);
            // This cached token is 3 hours old, past its 7200 seconds, so the unexpired database
            // row is returned instead.
            CompontAccessTokenCache.addComponentToken(new WxResponseComponentToken { component_access_token = "old", expires_in = 7200, DateAdded = DateTime.Now.AddHours(-3) });
            Assert.Equal("db", CompontAccessTokenCache.getComponentToken().component_access_token);
            // Once the row is aged too, nothing valid is left and null is returned, until a fresh
            // token is added.
            Db("UPDATE WxResponseComponentToken SET DateAdded = @p0", DateTime.Now.AddHours(-3));
            Assert.Null(CompontAccessTokenCache.getComponentToken());
            CompontAccessTokenCache.addComponentToken(new WxResponseComponentToken { component_access_token = "new", expires_in = 7200, DateAdded = DateTime.Now });
            Assert.Equal("new", CompontAccessTokenCache.getComponentToken().component_access_token);
        }

        [Fact]
        public void PreAuthCode_EmptyUntilAdded()
        {
            // With nothing cached, the pre-auth code reads as an empty string, not null.
            Assert.Equal("", PreAuthCodeCache.getPreAuthCode());
            PreAuthCodeCache.addPreAuthCode("preauthcode@@@1");
            Assert.Equal("preauthcode@@@1", PreAuthCodeCache.getPreAuthCode());
        }

        [Fact]
        public void Ticket_MissingOrStaleRowThrowsAndLogs_FreshRowCached()
        {
            // Console.Error is swapped for a StringWriter so WxLog output can be checked, and the
            // finally block restores it even if the assertion fails.
            TextWriter stderr = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(log);
            try
            {
                Assert.Equal("ticket不存在", Assert.Throws<MyException>(() => TicketCache.getTicket()).Message);
            }
            finally
            {
                Console.SetError(stderr);
            }
            Assert.Contains("NewMem.Cache.TicketCache 从缓存获取ticket失败", log.ToString());

            // A ticket 30 minutes old is rejected while one 5 minutes old is accepted. Deleting
            // the row afterwards shows the accepted ticket was cached.
            Db("INSERT INTO WxResponseAuthEventReceiveMSG VALUES (@p0, @p1, @p2)", ServerAppId, "t30", DateTime.Now.AddMinutes(-30));
            Assert.Throws<MyException>(() => TicketCache.getTicket());
            Db("UPDATE WxResponseAuthEventReceiveMSG SET ComponentVerifyTicket = @p0, DateAdded = @p1", "t5", DateTime.Now.AddMinutes(-5));
            Assert.Equal("t5", TicketCache.getTicket().ComponentVerifyTicket);
            Db("DELETE FROM WxResponseAuthEventReceiveMSG");
            Assert.Equal("t5", TicketCache.getTicket().ComponentVerifyTicket);
        }
    }
}
