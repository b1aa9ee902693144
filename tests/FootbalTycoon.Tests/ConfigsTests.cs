/*
 * Uses reflection to check that every table in AppConfig.Texts keyed by an enum has an entry for
 * each value of that enum.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;

namespace FootbalTycoon.Tests
{
    public sealed class ConfigsTests
    {
        [Fact]
        public void EveryEnumKeyedTextTableNamesEachValue()
        {
            var texts = AppConfig.Texts;
            var tables = texts.GetType().GetFields()
                .Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericArguments()[0].IsEnum)
                .ToList();

            // Fails when the filter matches no field, so a changed table type cannot let the test
            // pass without checking anything.
            Assert.NotEmpty(tables);
            foreach (var field in tables)
            {
                var table = (IDictionary) field.GetValue(texts);
                foreach (var value in Enum.GetValues(field.FieldType.GetGenericArguments()[0]))
                {
                    Assert.True(table.Contains(value), field.Name + " lacks " + value);
                }
            }
        }
    }
}
