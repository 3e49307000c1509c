using System;
using System.Linq;
using System.Reflection;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;
using Xunit;

namespace Project.Tests.WizAccessError
{
    /// <summary>
    /// WizAccessErrorLocGer.dll, read by ErrorCodeDataGenerator for every code the diagnosis
    /// gives: a code without its entries, or with a number outside the wizard's enums, makes the
    /// solution page throw.
    /// </summary>
    public class LanguageTextsTests
    {
        [Fact]
        public void EveryDiagnosisCodeHasItsTextsAndKnownImageNumbers()
        {
            Type texts = Type.GetType("WizAccessErrorLocGer.ErrorCodeTexts, WizAccessErrorLocGer", true);
            string[][] rows = (string[][])texts.GetField("Rows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            string[] codes = Enum.GetNames(typeof(ErrorCode)).Where(n => n.Length >= 5 && "LWH".Contains(n[0]) && char.IsDigit(n[1])).ToArray();
            Assert.Equal(codes.OrderBy(c => c), rows.Select(r => r[0]).OrderBy(c => c));
            foreach (string[] row in rows)
            {
                Assert.True(Enum.IsDefined(typeof(ErrorStateImage_enum), int.Parse(row[1])), row[0]);
                Assert.True(Enum.IsDefined(typeof(AccessErrorControlState_enum), int.Parse(row[2])), row[0]);
                Assert.True(Enum.IsDefined(typeof(ErrorMessageImage_enum), int.Parse(row[3])), row[0]);
                Assert.All(row.Skip(4), text => Assert.False(string.IsNullOrEmpty(text)));
            }
        }
    }
}
