/*
 * Tests the Solbedex JSON library. Json.Parse and Varray.Parse run a lenient Lexer, Json.ToString
 * prints text that parses back, and Transfer maps objects to Json and back through ToObject.
 * Numbers are kept as normalized text until ToObject converts them by the target type. Failures
 * come as null from Parse with a SyntaxException on the lexer, as a SerializationException
 * wrapping the cause, or as a ReflectionException for a type that cannot be mapped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Solbedex.Serialization;
using Solbedex.Serialization.Document.Contents;
using Solbedex.Serialization.Document.Syntax;
using Solbedex.Serialization.Document.Tokens;
using Solbedex.Serialization.Objects;
using Solbedex.Serialization.Reflections;
using Xunit;

namespace Tests
{
    public class SolbedexSerializationTests
    {
        public class Inner
        {
            public decimal Price;
            public int[] Codes;
        }

        /// <summary>
        /// Covers scalar, date, list, nested-object and aliased fields; Caption is stored under the
        /// key "label".
        /// </summary>
        public class Sample
        {
            public int Count;
            public double Ratio;
            public bool On;
            public string Name;
            public DateTime When;
            public List<int> Numbers;
            public Inner Child;
            [Alias("label")] public string Caption;
        }

        public class Keys
        {
            public string Title { get; set; }
        }

        /// <summary>
        /// Has no parameterless constructor, so ToObject cannot create it.
        /// </summary>
        public class NoDefault
        {
            public int Value;
            public NoDefault(int value) { Value = value; }
        }

        /// <summary>
        /// Made is static and must not be written; Any is typed object.
        /// </summary>
        public class Wide
        {
            public static int Made;
            public long Big;
            public ulong Huge;
            public object Any;
        }

        /// <summary>
        /// Other's alias "id" equals the name of the field id, so two members claim one key.
        /// </summary>
        public class Clash
        {
            public int id;
            [Alias("id")] public int Other;
        }

        /// <summary>
        /// Uses line and block comments, escapes, a single-quoted key and string, an unquoted key,
        /// an exponent, a mixed list with an empty array and an object, and an empty object.
        /// </summary>
        private const string Document =
            "{\n  // line comment\n  \"name\": \"a\\\"b\\n\\tc\", /* block */ 'single': 'x\"y',\n" +
            "  bare: -12.5e+3, \"list\": [1, -2, 0.5, true, false, null, [], {\"k\": \"v\"}],\n  \"empty\": {}\n}";

        private static void AssertDocument(Json json)
        {
            Assert.Equal("a\"b\n\tc", json["name"]);
            Assert.Equal("x\"y", json["single"]);
            // The number stays text, with the exponent marker printed as an uppercase "E".
            Assert.Equal("-12.5E+3", json["bare"]);
            var list = (Varray)json["list"];
            // true, false and null become bool and null values, while the numbers stay strings.
            Assert.Equal(new object[] { "1", "-2", "0.5", true, false, null }, new List<object>(list).GetRange(0, 6));
            Assert.Empty((Varray)list[6]);
            Assert.Equal("v", ((Json)list[7])["k"]);
            Assert.Empty((Json)json["empty"]);
        }

        /// <summary>
        /// A failing parse returns null, sets LastResult to false and leaves a SyntaxException in
        /// LastError.
        /// </summary>
        private static SyntaxException Fails(string text)
        {
            var lexer = new Lexer(new TextContent(text));
            Assert.Null(lexer.Analyse());
            Assert.False(lexer.LastResult);
            return Assert.IsType<SyntaxException>(lexer.LastError);
        }

        [Fact]
        public void ParseReadsTextAndStreamAndReportsWhereSyntaxFails()
        {
            AssertDocument(Json.Parse(Document));
            AssertDocument(Json.Parse(new MemoryStream(Encoding.UTF8.GetBytes(Document))));

            Assert.Null(Json.Parse("{\"a\": 1,\n \"b\" 2}"));
            var error = Fails("{\"a\": 1,\n \"b\" 2}");
            Assert.Equal(2, error.Position.Line);
            Assert.Equal(7, error.Position.Row);
            Assert.Contains("2 行 7 列", error.Message);
        }

        [Fact]
        public void PrintGivesTextThatParsesBackToTheSameValues()
        {
            var json = Json.Parse(Document);
            // Printing and parsing again gives the same values.
            AssertDocument(Json.Parse(json.ToString()));
        }

        [Fact]
        public void TransferTakesAnObjectToJsonAndBackAndAVarrayToAListAndUnknownKeysFail()
        {
            var sample = new Sample
            {
                Count = -3, Ratio = 0.1, On = true, Name = "n", When = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc),
                Numbers = new List<int> { 1, 2 }, Child = new Inner { Price = 1.25m, Codes = new[] { 7 } }, Caption = "c"
            };
            var json = Transfer.ToJson(sample);
            // The alias replaces the field's name as the key.
            Assert.Equal("c", json["label"]);
            Assert.False(json.ExistsPorperty("Caption"));

            // The object goes through text, so every value is converted back from its string form.
            var back = Json.Parse(json.ToString()).ToObject<Sample>();
            Assert.Equal(-3, back.Count);
            Assert.Equal(0.1, back.Ratio);
            Assert.True(back.On);
            Assert.Equal("n", back.Name);
            Assert.Equal(sample.When, back.When);
            Assert.Equal(new List<int> { 1, 2 }, back.Numbers);
            Assert.Equal(1.25m, back.Child.Price);
            Assert.Equal(new[] { 7 }, back.Child.Codes);
            Assert.Equal("c", back.Caption);

            // 64-bit fields, an object field by its value, and no static field.
            json = Transfer.ToJson(new Wide { Big = -9000000000, Huge = 9000000000, Any = 5 });
            // Before printing, Any holds the int 5 as given. After the text round trip, an object
            // field gets the number's text "5".
            Assert.Equal(5, json["Any"]);
            Assert.False(json.ExistsPorperty("Made"));
            var wide = Json.Parse(json.ToString()).ToObject<Wide>();
            Assert.Equal((-9000000000L, 9000000000UL, "5"), (wide.Big, wide.Huge, wide.Any));

            var varray = Varray.Parse("[1, -2, 0x10]");
            // Hex text converts to 16 when the target is int.
            Assert.Equal(new List<int> { 1, -2, 16 }, varray.ToObject<List<int>>());

            // An unknown key fails as a SerializationException wrapping another
            // SerializationException.
            var e = Assert.Throws<SerializationException>(() => Json.Parse("{\"nope\": 1}").ToObject<Sample>());
            Assert.IsType<SerializationException>(e.InnerException);
        }

        [Fact]
        public void NumbersKeepTheirTextAndMalformedNumbersFail()
        {
            // A leading '+' is dropped, ".5" gets a leading 0, hex keeps the case it was written
            // in, and the exponent marker is uppercased.
            Assert.Equal(new object[] { "2", "0.5", "0x1F", "-0x1f", "1.5E-3" }, Varray.Parse("[+2, .5, 0x1F, -0x1f, 1.5e-3]"));
            Assert.Equal("-0x1f", Json.Parse("{a: -0x1f}")["a"]);
            // Each of these number forms makes the lexer fail.
            foreach (var text in new[] { "[1e5]", "[1.]", "[1x2]", "[0x]" })
                Fails(text);
        }

        [Fact]
        public void LexerRulesForSeparatorsRootsAndEmptyDocuments()
        {
            // Empty slots between commas become null, and a trailing comma adds no element.
            Assert.Equal(new object[] { null, "1", null, "2" }, Varray.Parse("[,1,,2,]"));
            // Semicolons after an object root are accepted.
            Assert.Equal("1", Json.Parse("{\"a\": 1};;")["a"]);

            var lexer = new Lexer(new TextContent("  "));
            Assert.Null(lexer.Analyse());
            // A blank document gives null, yet LastResult is true: it is not an error.
            Assert.True(lexer.LastResult);

            // An array root followed by ';', a trailing comma or missing value in an object, and a
            // bare value as root all fail.
            Fails("[1];");
            Fails("{\"a\": 1,}");
            Fails("{\"a\": ,}");
            Fails("1");
            // The messages name the missing closer, the bad escape or the unclosed comment.
            Assert.Contains("'}'", Fails("{\"a\": 1").Message);
            Assert.Contains("']'", Fails("[1,").Message);
            Assert.Contains("\\q", Fails("[\"\\q\"]").Message);
            Assert.Contains("*/", Fails("[/* open").Message);
            var error = Fails("[\"ab\ncd\"]");
            Assert.Equal(1, error.Position.Line);
        }

        [Fact]
        public void TransferConvertsTextByTargetTypeAndRejectsMismatches()
        {
            // The text converts by the field's type: -0x10 becomes -16 for int, and 1.5e+2 becomes
            // 150.0 for double.
            var sample = Json.Parse("{\"Count\": -0x10, \"Ratio\": 1.5e+2}").ToObject<Sample>();
            Assert.Equal(-16, sample.Count);
            Assert.Equal(150.0, sample.Ratio);

            // Dictionary keys convert from their string form to int, and a null value is kept.
            var dict = (Dictionary<int, string>)Json.Parse("{\"1\": \"a\", \"2\": null}").ToObject(typeof(Dictionary<int, string>));
            Assert.Equal("a", dict[1]);
            Assert.Null(dict[2]);

            // 99999999999 is too large for int, so an OverflowException is wrapped.
            Assert.IsType<OverflowException>(Assert.Throws<SerializationException>(
                () => Json.Parse("{\"Count\": 99999999999}").ToObject<Sample>()).InnerException);
            // An array given for an object-typed field is rejected, wrapped as
            // SerializationException.
            Assert.IsType<SerializationException>(Assert.Throws<SerializationException>(
                () => Json.Parse("{\"Child\": [1]}").ToObject<Sample>()).InnerException);
        }

        [Fact]
        public void PropertyBackingFieldsKeepOneKeyBothWays()
        {
            // The auto-property's backing field is written and read under the property name
            // "Title".
            var json = Transfer.ToJson(new Keys { Title = "t" });
            Assert.Equal("t", json["Title"]);
            Assert.Equal("t", Json.Parse(json.ToString()).ToObject<Keys>().Title);
        }

        [Fact]
        public void TypesWithoutAParameterlessConstructorOrWithClashingKeysFail()
        {
            // ReflectionException for a type ToObject cannot construct, and for members clashing
            // on one key.
            Assert.Throws<ReflectionException>(() => Json.Parse("{\"Value\": 1}").ToObject(typeof(NoDefault)));
            Assert.Throws<ReflectionException>(() => Transfer.ToJson(new Clash()));
        }
    }
}
