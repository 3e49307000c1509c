/*
 * Holds one phone line's settings as strings and writes three of them as one labelled line of
 * text; m_NW_Enable is stored but left out of that text.
 */
using System.Collections.Generic;

namespace TRtrAgentI2
{
    public sealed class TR64I2ExtraPhone
    {
        public string m_NW_Enable;
        public string m_Line_DirectoryNumber;
        public string m_Line_Status;
        public string m_Line_Enable;

        public TR64I2ExtraPhone()
        {}

        /// <summary>
        /// Adds the pieces in order and joins them. For example, number "123", status "Up" and
        /// enable "1" give "Line_DirectoryNumber : 123, Line_Status : Up, Line_Enable : 1 |". Every
        /// TempVarN points to the same list.
        /// </summary>
        public string ToStringEXT()
        {
            List<string> TempVar = new List<string>();
            TempVar.Add("Line_DirectoryNumber : ");
            List<string> TempVar2 = TempVar;
            // ToString on a null field throws NullReferenceException, so all three printed fields
            // must be set before this method is called.
            TempVar2.Add(m_Line_DirectoryNumber.ToString());
            List<string> TempVar3 = TempVar2;
            TempVar3.Add(", ");
            List<string> TempVar4 = TempVar3;
            TempVar4.Add("Line_Status : ");
            List<string> TempVar5 = TempVar4;
            TempVar5.Add(m_Line_Status.ToString());
            List<string> TempVar6 = TempVar5;
            TempVar6.Add(", ");
            List<string> TempVar7 = TempVar6;
            TempVar7.Add("Line_Enable : ");
            List<string> TempVar8 = TempVar7;
            TempVar8.Add(m_Line_Enable.ToString());
            List<string> TempVar9 = TempVar8;
            TempVar9.Add(" |");
            string[] tmp = TempVar9.ToArray();

            string tmp2 = string.Concat(tmp);
            return tmp2;
        }
    }
}
