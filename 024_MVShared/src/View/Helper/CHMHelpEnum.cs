using System;
using System.Windows.Markup;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Diese Hilfe-Enums dienen dazu, diese an untergeordnet Controls binden zu können (den uint Wert der Enum Konstante weitergeben zu können).
    /// Der weitergeleitete Hilfe-Befehl muss dann im HilfeDatei Compiler die entsprechende Topic Ressource mit dieem Enum Namen referenzieren
    /// </summary>
    /// <remarks>Auf diese Wierse kann dann aus einer View auf eine Konstante im Steuerungscode zugegriffen werden. Durch Konzentrierung dieser Ressourcen
    /// auf Steuerungscode kann man bei Veränderungen am zentralen Ort arbeiten
    /// 
    /// <seealso cref="CommonDll.TypeHelper.EnumHelper"/>
    /// <seealso cref="System.ComponentModel.DescriptionAttribute"/>
    /// <seealso cref="System.ComponentModel.TypeConverterAttribute"/>
    /// </remarks>
    public enum HelpTopic : uint
    {
        //Topicup  'Oberste Ebene
        MTopicup,
        //Topictop       'Home
        MTopicTop,
        //Ebene 0, Hauptüberschriften
        MTopic0,


        #region Messung


        #region Allgemein

        //Anzeigen-->Sprache
        French,

        //Einstellungen-->Equipment finden
        EquipFind,

        //Einstellungen
        Equip,

        //Start
        Start,

        // Equipment Locator.. 
        EquipLocate,

        #endregion


        //Ebene 1, Unterüberschriften
        MTopic1,

        //Ebene 2, 
        MTopic2,

        #region Messung

        /// <summary>
        /// Members carry no explicit values, so inserting or reordering one shifts the number of
        /// every later member and breaks its mapping in the compiled help file.
        /// </summary>
        Mess2,

        MScanResult2,

        Start2,

        Main2,

        Global2,

        Statusleiste,

        //Liste der fehlenden Ressourcen

        UsrInpFehlt,

        #endregion

        //Ebene 3
        MTopic3,

        #endregion
    } //HelpTopic


    /// <summary>
    /// Liefert den uint-Wert des angegebenen HelpTopic zurück.
    /// </summary>
    /// <remarks>In das Binding muss eingetragen werden, was tatsächlich zurückgegeben wird. Siehe Beispiel Button auf NavigBottomView</remarks>
    public class CHMHelpEnumExt : MarkupExtension
    {
        /// <summary>
        /// Nullable, so an unset topic gives null instead of silently meaning MTopicup, whose value
        /// is 0.
        /// </summary>
        public Nullable<HelpTopic> HelpTopic { get; set; }

        //ProvideValue den HINWEIS TopicID-Wert retournieren
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returns uint? rather than the enum, so bindings receive the raw topic number the
            // help file uses.
            return HelpTopic == null ? null : (Nullable<uint>)HelpTopic;
        }
    } //CHMHelpEnumExt
}
