/*
 * Display items that turn a value into text. ValueAsString returns outText when it is set;
 * otherwise it returns the subclass's ValueAsStringInt. Subclasses format generic values, counts,
 * doubles, percentages, enum lookups, ratios and time spans. TaskSetupBase holds XML-serialised
 * adaptation settings together with a change flag that is not serialised.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using XUtils.Infos;

namespace FrameworkClasses.TaskBase
{
    public class InfoItemBase
    {
        public virtual string Name { get; set; }
        public string outText = string.Empty;
        /// <summary>
        /// Resets only the colour. InfoItemGener overrides Clear without calling this base, so its
        /// colour is left as it was.
        /// </summary>
        public virtual void Clear()
        {
            Color = System.Windows.Media.Colors.Black;
        }

        public string ValueAsString
        {
            // An outText that is only whitespace counts as unset.
            get { return string.IsNullOrWhiteSpace(outText) ? ValueAsStringInt : outText; }
        }

        public virtual string ValueAsStringInt
        {
            get { return "---"; }
        }

        public System.Windows.Media.Color Color = System.Windows.Media.Colors.Black;

        public bool Enable = true;
    }
    public class InfoItemGener<T> : InfoItemBase
    {
        public T Value;

        public T ValueMax;

        public delegate string DelegateValueAsSpecial(T t);
        public DelegateValueAsSpecial delegateValueAsSpecial;

        public override string ValueAsStringInt
        {
            // For a value type T, Value == null is always false, so "---" appears only for a null
            // reference or an empty nullable. A formatting delegate, when set, takes precedence
            // over ToString.
            get { return Value == null ? "---" : delegateValueAsSpecial != null ? delegateValueAsSpecial(Value) : Value.ToString(); }
        }
        public override void Clear()
        {
            Value = default(T);
        }
    }
    public class InfoItemIntFromInt : InfoItemBase
    {
        public int Value;

        public int ValueMax;

        public override string ValueAsStringInt
        {
            // For example, Value 3 and ValueMax 10 give "3 z 10".
            get { return Value.ToString() + " z " + ValueMax.ToString(); }
        }
    }
    public class InfoItemEnumToString<T> : InfoItemBase
    {
        public T Value;

        public Dictionary<T, string> keysValues = new Dictionary<T, string>();
        public void Add(T t, string str) { keysValues.Add(t, str); }

        /// <summary>
        /// A Value missing from keysValues throws KeyNotFoundException. That includes default(T)
        /// unless it has been added.
        /// </summary>
        public override string ValueAsStringInt { get { return keysValues[Value].ToString(); } }
    }
    public class InfoItemDouble : InfoItemBase
    {
        public double Value;

        public int DesDigits = 1;
        public override string ValueAsStringInt
        {
            // DesDigits sets the number of decimals: 1 turns 2.34 into "2.3" under the current
            // culture's separator.
            get { return Value.ToString("F" + DesDigits); }
        }
    }
    public class InfoItemDoubleAsPercent : InfoItemBase
    {
        public double Value;

        public override string ValueAsStringInt
        {
            // The cast truncates toward zero: 0.756 becomes 75.6 and then "75%".
            get { return ((int)(Value * 100)).ToString() + '%'; }
        }
    }

    /// <summary>
    /// Displays the value field as a ratio and ignores the inherited TimeSpan. Minus raises the
    /// second number up to valueMax, and Plus lowers it down to 1. For example, "1:1" becomes "1:2"
    /// after Minus.
    /// </summary>
    public class InfoItemOneToX : InfoItemGener<TimeSpan>
    {
        public int value = 1;
        public int valueMax = 9;

        public bool OverflowYes = true;

        public override string ValueAsStringInt
        {
            // A char plus a string gives the string "1:".
            get { return '1' + ":" + value.ToString(); }
        }
        public void Minus()
        {
            if (value < valueMax)
            {
                value++;
            }
        }
        public void Plus()
        {
            if (value > 1)
            {
                value--;
            }
        }
    }
    public class InfoItemTime : InfoItemGener<TimeSpan>
    {
        public override string ValueAsStringInt
        {
            get { return XUtils.Time.TimeUtil01.TimeSpanToString(Value, 
                    XUtils.Time.TimeUtil01.EnumTimeSpanFormat.Date | 
                    XUtils.Time.TimeUtil01.EnumTimeSpanFormat.Time, 
                    XUtils.Time.TimeUtil01.EnumDateTimeLang.PL
                    ); }
        }
    }

    public class InfoItemTimeNew : InfoItemGener<TimeSpan>
    {
        [Flags]
        public enum EnumItems { None, Hours = 0x01, Minutes = 0x02, Seconds = 0x04, All = Hours | Minutes | Seconds };
        public EnumItems items = EnumItems.All;
        public override string ValueAsStringInt
        {
            get
            {
                // TimeSpan.Hours leaves out whole days, so 26h30m5s shows as "02h30m05s". Any flag
                // left out drops that part entirely.
                return (items.HasFlag(EnumItems.Hours) ? Value.Hours.ToString("D2") + 'h' : "") +
                        (items.HasFlag(EnumItems.Minutes) ? Value.Minutes.ToString("D2") + 'm' : "") +
                        (items.HasFlag(EnumItems.Seconds) ? Value.Seconds.ToString("D2") + 's' : "")
                        ;
            }
        }
    }

    public class TaskSetupBase
    {
        /// <summary>
        /// XmlIgnore keeps the change flag out of the XML. Fields whose elements are missing keep
        /// their initial values after deserialising, such as level 5.
        /// </summary>
        [XmlIgnore] public bool changed = false;
        [XmlElement("AdaptationYes")] public bool adaptationYes = true;
        [XmlElement("AdaptationLevel")] public int adaptationLevel = 5;
    }
}
