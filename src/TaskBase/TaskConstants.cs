using System;

namespace FrameworkClasses.TaskBase
{
    public class TaskConstants
    {
        /// <summary>
        /// Default timer interval in milliseconds.
        /// </summary>
        public const int TimerDefautSpeed = 300;    //  Timer w ms


        //
        //  Czynności do wykonania przez zadanie
        //
        // Akcja skutkująca przejściem do innego stanu
        public enum EnumTaskAction { None, IntNew, UsrStart, IntStart, UsrNext, IntNext, UsrStop, IntStop, IntFinish, IntData, ExtReturn }
        // Akcja modyfikująca przejście
        public enum EnumTaskActionExtra { None, Skip, CameraExternal, Help, LayoutUpdated}

        //
        //  Odpowiedzi zadania o wykonanych czynnościach
        //
        public enum EnumTaskOnReturn : uint { None = 0, ToNew = 1, ToStart = 2, ToNext = 3, ToStop = 4, ToFinish = 5, ToMask = 0xFF, OK = 0x10000 }

        // Zwraca informację o stanie zadania
        public enum EnumTaskState { None, Create, Load, Init, Ready, Run, Stop, Finish, Close }


        // Inne konfigurowane parametry zadania, przypisywane dla zadania indywidualnie
        // To wszystkie inne konfigurowalne ustawienia, ale nie dostosowujące persontalizowane
        [Flags]
        public enum EnumConfigurationEnable { None, Adaptation = 0x01 };
        /// <summary>
        /// Direction of a manual control change; for InfoItemOneToX, Minus raises the ratio value
        /// and Plus lowers it.
        /// </summary>
        public enum EnumControlAction {None, Minus, Plus}
        /// <summary>
        /// Bit flags, so several default status panel items can be combined in one value.
        /// </summary>
        [Flags]
        public enum EnumInfoItemDefault { None, State = 0x01, TaskName = 0x02, Pacient = 0x04, Level = 0x08, Round = 0x10, Errors = 0x20, Score = 0x40, Time = 0x80}
        /// <summary>
        /// Direction of a level change: Up, Down or None.
        /// </summary>
        public enum EnumLevelChange { None, Up, Down }
    }
}
