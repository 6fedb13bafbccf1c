/*
 * Checks the string extension methods that map TranslateEngineType names to codes and back, and
 * what they return for a code or name that matches no engine.
 */
using System;
using Core.Model;
using Xunit;

namespace Client.Tests
{
    public class EngineTypeTests
    {
        [Fact]
        public void EngineCodesAndNamesMapBothWays()
        {
            Assert.Equal("007A", nameof(TranslateEngineType.AtmanMedical).ToEngineTypeCodeFromName());
            Assert.Equal(nameof(TranslateEngineType.NewTranxNewsMedia), "010I".ToEngineTypeFromCode());
            Assert.True("016".TryGetEngineType(out var engine));
            Assert.Equal(TranslateEngineType.Term, engine.ToTranslateEngineType());

            // Each code names one engine only.
            foreach (var name in Enum.GetNames(typeof(TranslateEngineType)))
            {
                var code = name.ToEngineTypeCodeFromName();
                // Names without a code give null and are skipped; every code that exists must map
                // back to the same name.
                if (code != null)
                    Assert.Equal(name, code.ToEngineTypeFromCode());
            }
        }

        [Fact]
        public void UnknownCodeOrNameFindsNoEngine()
        {
            Assert.Null("999".ToEngineTypeFromCode());
            Assert.False("999".TryGetEngineType(out var engine));
            Assert.Null(engine);
            Assert.Null("google".ToEngineTypeCodeFromName());
            // An empty string converts to Undefined rather than to null.
            Assert.Equal(TranslateEngineType.Undefined, "".ToTranslateEngineType());
        }
    }
}
