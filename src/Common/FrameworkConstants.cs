using System;

namespace FrameworkClasses.Common.FrameworkConstants
{
    /// <summary>
    /// Extra controls shown beside the task info text.
    /// </summary>
    [Flags]
    public enum EnumExtraItems { None = 0, Battery = 0x01 }

    /// <summary>
    /// Main panel buttons added after the four built-in ones; each set flag adds one button whose
    /// Tag is the flag's name, so its click arrives as the MainControlButton of the same name.
    /// </summary>
    [Flags]
    public enum EnumExtraMainButtons { None = 0, GBMsg = 0x01, GBFullScr = 0x02 }

    public enum MainControlButton { GBInfo, GBCfgBasic, GBCfgNext, GBProfile, GBMsg, GBFullScr }

    public enum EnumKeyAction { Down, Up }

    public enum EnumSizeChange { App, TaskSpace, TaskBorder, TaskGrid, TaskCanvas }

    public enum EnumMouseAction { LeftDown, LeftUp, RightDown, RightUp, Move, Wheel }

    public enum EnumAppAction { Created, Init, Close }

    /// <summary>
    /// Pages of the basic config dialog.
    /// </summary>
    [Flags]
    public enum EnumConfigEnable { None = 0, UserCode = 0x01, Monitor = 0x02, NextConfig = 0x04, Info = 0x08, UserInfo = 0x10, DevelopCode = 0x20, Message = 0x40 }

    /// <summary>
    /// ServerCommunEnable switches the communication on; the other flags enable each kind of message.
    /// </summary>
    [Flags]
    public enum EnumCommunWithServer { None = 0, ServerCommunEnable = 0x01, TechMsgApp = 0x02, TechMsgUser = 0x04, TaskData = 0x08 }

    [Flags]
    public enum EnumSettingCodeAndPsw { None = 0, CodeAndPswRequire = 0x01 }

    public enum EnumSetupPathType { NoneOrBasic, FrmSetup, UniStoreSetup, AppSetupMain, AppSetupTasks, AppSetupTask }

    public enum EnumDataPathType { Common, CommonPictures, CommonData, CommonDoc, CommonText, CommonSound, Prog, ProgData, ProgDataTask, ProgSound, ProgText, ProgDoc, Proj, ProjDoc, Theme }

    /// <summary>
    /// Kind of author texts of a task; the name is the suffix of the "Author..." text keys.
    /// </summary>
    public enum EnumAutorType { Task }
}

namespace FrameworkClasses.Common
{
    public class FrameworkConstsBase
    {
        public enum EnumTaskEnabled { Enabled, Disabled }
    }

    public enum EnumFrameworkAskAction { UpDateTaskControlButtons }

    public enum EnumControlButtonState { Normal, EnableOn, EnableOff, VisibleOn, VisibleOff, SelectFirst }

    public enum EnumExtensionType { None, XML, TXT, PDF }

    /// <summary>
    /// Kind of control a task item puts into the task space.
    /// </summary>
    [Flags]
    public enum EnumGUIItem { None = 0, Grid = 0x01, Canvas = 0x02, ViewPort3D = 0x04 }
}
