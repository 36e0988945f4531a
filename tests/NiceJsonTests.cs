/*
 * Checks NiceJson's output for an object with mixed values, and checks that floats are written the
 * same under any culture.
 */
using System.Globalization;
using NiceJson;
using Xunit;

public class NiceJsonTests
{
    [Fact]
    public void ObjectSerialisesEscapedStringsLiteralsNumbersAndNesting()
    {
        var inner = new JsonObject();
        inner.Add("ok", new JsonBasic(false));
        var json = new JsonObject();
        json.Add("text", new JsonBasic("say \"hi\"\\\nthen\tgo"));
        json.Add("flag", new JsonBasic(true));
        json.Add("count", new JsonBasic(42));
        json.Add("none", new JsonBasic(null));
        // A null entry and a JsonBasic holding null both serialise as null.
        json.Add("missing", null);
        json.Add("inner", inner);
        json.Add("empty", new JsonObject());

        Assert.Equal("{\"text\":\"say \\\"hi\\\"\\\\\\nthen\\tgo\",\"flag\":true,\"count\":42,\"none\":null,\"missing\":null,\"inner\":{\"ok\":false},\"empty\":{}}",
            json.ToJsonString());

        var culture = CultureInfo.CurrentCulture;
        // German culture would write 1,5, so expecting 1.5 shows the number ignores the culture;
        // the finally block restores the culture for other tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal("{\"half\":1.5}", new JsonObject { { "half", new JsonBasic(1.5f) } }.ToJsonString()); }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
