using System;
using System.Linq;
using Dorverix.Net.Json;
using Xunit;

namespace CafeMessenger.Tests.Base
{
    public class JsonTests
    {
        private const string Reply =
            "{\"userId\":\"kim\",\"name\":\"Kim \\\"K\\\" \\\\ \\n\\u0001\\u00e9\",\"gID\":-12,\"rate\":0.25,\"msgID\":9007199254740993," +
            "\"act\":true,\"memo\":null,\"authority\":{\"organization\":true,\"chat\":false}," +
            "\"subIp\":{\"ip\":\"10.0.0.1\",\"ip\":\"10.0.0.2\"},\"groups\":[{\"gID\":1,\"gNM\":\"A\"},{\"gID\":2,\"gNM\":\"B\"}],\"words\":[\"x\",\"y\"],\"empty\":[]}";

        [Fact]
        public void ParsedJsonWritesBackEqualAndReadsBackTyped()
        {
            JsonObjectCollection col = (JsonObjectCollection)new JsonTextParser().Parse(Reply);

            Assert.Equal("Kim \"K\" \\ \n\u0001é", JsonUtil.GetStringValue(col["name"]));
            Assert.Equal(-12.0, col["gID"].GetValue());
            Assert.Equal(9007199254740993L, col["msgID"].GetInt64Value());
            Assert.True(JsonUtil.GetBooleanValue(((JsonObjectCollection)col["authority"])["organization"]));
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, ((JsonObjectCollection)col["subIp"]).Select(i => i.GetValue()));
            JsonArrayCollection groups = (JsonArrayCollection)col["groups"];
            Assert.Equal("B", JsonUtil.GetStringValue(((JsonObjectCollection)groups.Last())["gNM"]));

            bool indented = JsonUtility.GenerateIndentedJsonText;
            try
            {
                JsonUtility.GenerateIndentedJsonText = false;
                Assert.Equal(Reply.Replace("\\u00e9", "é"), col.ToString());

                JsonUtility.GenerateIndentedJsonText = true;
                string text = col.ToString();
                Assert.Contains("\n", text);
                JsonUtility.GenerateIndentedJsonText = false;
                Assert.Equal(col.ToString(), new JsonTextParser().Parse(text).ToString());
            }
            finally
            {
                JsonUtility.GenerateIndentedJsonText = indented;
            }
        }

        [Fact]
        public void BuiltCollectionWritesCompactJson()
        {
            JsonObjectCollection col = new JsonObjectCollection();
            col.Add(new JsonNumericValue("gTY", (byte)3));
            col.Add(new JsonNumericValue("id", 636000000000000001L));
            col.Add(new JsonNumericValue("w", 2.0));
            col.Add(new JsonStringValue("sch", null));
            JsonObjectCollection sub = new JsonObjectCollection() { Name = "sub" };
            sub.Add(new JsonBooleanValue("on", false));
            col.Add(sub);

            bool indented = JsonUtility.GenerateIndentedJsonText;
            JsonUtility.GenerateIndentedJsonText = false;
            try
            {
                Assert.Equal("{\"gTY\":3,\"id\":636000000000000001,\"w\":2,\"sch\":null,\"sub\":{\"on\":false}}", col.ToString());
            }
            finally
            {
                JsonUtility.GenerateIndentedJsonText = indented;
            }
        }

        [Theory]
        [InlineData("{\"a\":\"open")]
        [InlineData("{\"a\" 1}")]
        [InlineData("{\"a\":1,}")]
        [InlineData("{\"a\":tru}")]
        [InlineData("{\"a\":1} x")]
        [InlineData("")]
        public void BadJsonThrowsAndJsonParserGivesNull(string text)
        {
            Assert.Throws<FormatException>(() => new JsonTextParser().Parse(text));
            Assert.Null(JsonUtil.JsonParser(text, "test"));
        }

        [Fact]
        public void JsonParserGivesNullForATopLevelArray()
        {
            Assert.Null(JsonUtil.JsonParser("[1,2]", "test"));
        }

        [Fact]
        public void TypedGettersConvertOrFallBackToTheDefault()
        {
            JsonObjectCollection col = JsonUtil.JsonParser("{\"port\":\"8080\",\"flag\":1,\"off\":\"false\",\"big\":70000,\"f\":2.9}", "test");

            Assert.Equal(8080, JsonUtil.GetInt32Value(col["port"]));
            Assert.True(JsonUtil.GetBooleanValue(col["flag"]));
            Assert.False(JsonUtil.GetBooleanValue(col["off"], true));
            Assert.Equal(7, JsonUtil.GetInt16Value(col["big"], 7));
            Assert.Equal(2, JsonUtil.GetByteValue(col["f"]));
            Assert.Equal("70000", JsonUtil.GetStringValue(col["big"]));
            Assert.Equal("dflt", JsonUtil.GetStringValue(col["missing"], "dflt"));
            Assert.Equal(-1, JsonUtil.GetInt32Value(col["missing"], -1));
        }
    }
}
