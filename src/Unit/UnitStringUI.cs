/*
 * Holds a serialized list of text slots, each with a string-table ID. Apply redraws every slot
 * from its stored ID. The static Set overloads write a single slot by index, either from an ID
 * (which is also stored) or from raw text, and the instance overload forwards to them.
 */
using System.Collections.Generic;

namespace Unit
{
    [System.Serializable]
    public class UnitStringUI : UIBase
    {
        /// <summary>글자 칸 번호</summary>
        public enum Customs { Custom0, Custom1, Custom2, Custom3, Custom4 }

        /// <summary>
        /// Returns the live list, not a copy; Set indexes into it directly.
        /// </summary>
        public List<UnitS.String> strings { get { return mStrings; } }

        [UnityEngine.SerializeField, UnityEngine.HideInInspector] int mCreateCount;
        [UnityEngine.SerializeField, UnityEngine.HideInInspector] List<UnitS.String> mStrings = new List<UnitS.String>();

        public void Apply()
        {
            foreach (UnitS.String str in mStrings)
            {
                // Redraws from the ID alone, so format arguments passed earlier to Set are not
                // applied again here.
                UIUtil.SetText(str.txtStrings, str.stringID);
            }
        }

        public static void Set(UnitStringUI ui, int index, int stringID, params object[] args)
        {
            // A null ui, or an index at or past the list end, leaves everything unchanged.
            if (null == ui || ui.strings.Count <= index)
                return;

            // Storing the ID means a later Apply shows this entry's text again, without the args.
            ui.strings[index].stringID = stringID;
            UIUtil.SetText(ui.strings[index].txtStrings, stringID, args);
        }

        public void Set(int index, int stringID, params object[] args)
        {
            Set(this, index, stringID, args);
        }

        /// <summary>
        /// Raw text does not change the stored stringID, so a later Apply replaces this text with
        /// the previous ID's string.
        /// </summary>
        public static void Set(UnitStringUI ui, int index, string text, params object[] args)
        {
            if (null == ui || ui.strings.Count <= index)
                return;

            UIUtil.SetText(ui.strings[index].txtStrings, text, args);
        }
    }
}
