/*
 * Integration tests against the configured Redis server. The connection helper returns one
 * connected multiplexer per configuration string. H5 members are stored per cookie in database 13
 * under the newmem: prefix with a five-day lifetime. Verify codes round-trip exactly, while a send
 * marker blocks a second send within a minute. Random GUID keys keep runs from colliding.
 */
using System;
using NewMem.Model;
using NewMem.utility;
using StackExchange.Redis;
using Xunit;

namespace NewMem.Cache.Tests
{
    public class RedisTests
    {
        [Fact]
        public void ConnectionMultiplexer_OneConnectedPerString()
        {
            string configuration = Commons.App("Cache_Redis_Configuration");
            ConnectionMultiplexer first = RedisConnectionHelp.GetConnectionMultiplexer(configuration);
            Assert.True(first.IsConnected);
            // A second call returns the same reference, so the multiplexer is reused and not
            // reconnected.
            Assert.Same(first, RedisConnectionHelp.GetConnectionMultiplexer(configuration));
            Assert.True(RedisConnectionHelp.Instance.IsConnected);
        }

        [Fact]
        public void H5User_OneMemberPerCookie_FiveDaysUnderPrefix()
        {
            string cookie = Guid.NewGuid().ToString(), other = Guid.NewGuid().ToString();
            Assert.True(RedisForH5User.SetH5UserFromRedis(cookie, new MemberInfo { Id = 1, Phone = "13800000001" }));
            RedisForH5User.SetH5UserFromRedis(other, new MemberInfo { Id = 2, Phone = "13800000002" });
            MemberInfo member = RedisForH5User.GetH5UserFromRedis(cookie);
            Assert.Equal(1, member.Id);
            Assert.Equal("13800000001", member.Phone);
            Assert.Equal("13800000002", RedisForH5User.GetH5UserFromRedis(other).Phone);
            Assert.Null(RedisForH5User.GetH5UserFromRedis(Guid.NewGuid().ToString()));
            // The TTL is read directly with the prefixed key. The one-minute allowance covers the
            // time between setting and checking.
            TimeSpan? ttl = RedisConnectionHelp.Instance.GetDatabase(13).KeyTimeToLive("newmem:" + cookie);
            Assert.InRange(ttl.Value, TimeSpan.FromDays(5) - TimeSpan.FromMinutes(1), TimeSpan.FromDays(5));
        }

        [Fact]
        public void VerifyCode_KeptExactly_OneSendAMinute_RemoveKeepsMarker()
        {
            // A fresh GUID phone has never been sent a code, so the first send is allowed.
            string phone = Guid.NewGuid().ToString("N");
            Assert.True(RedisForVerifyCode.IsAllowSend(phone));
            Assert.True(RedisForVerifyCode.SetVerifyCode(phone, "012345"));
            // The leading zero survives because the code is stored as a JSON string.
            Assert.Equal("012345", RedisForVerifyCode.GetVerifyCode(phone));
            Assert.False(RedisForVerifyCode.IsAllowSend(phone));
            // Setting again is not blocked by the marker, and the newer code replaces the old one.
            RedisForVerifyCode.SetVerifyCode(phone, "A1B2");
            Assert.Equal("A1B2", RedisForVerifyCode.GetVerifyCode(phone));
            Assert.True(RedisForVerifyCode.RemoveVerifyCode(phone));
            Assert.Null(RedisForVerifyCode.GetVerifyCode(phone));
            // Removing the code leaves the send marker in place, so sending is still refused.
            Assert.False(RedisForVerifyCode.IsAllowSend(phone));
        }
    }
}
