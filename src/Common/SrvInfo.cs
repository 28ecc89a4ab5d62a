namespace FrameworkClasses.Common
{
    /// <summary>
    /// Who sends a message to the server: program, application and user.
    /// </summary>
    public class SrvInfoBase
    {
        public string ProgName;
        public string ProgVer;
        public string ProjName;
        public string AppName;
        public string AppCode;
        public string AppLang;
        public string TargetArea;
        public string TargetLoc;
        public string UserIdent;
        public string UserPswd;
    }

    /// <summary>
    /// A technical message of the user or the program.
    /// </summary>
    public class SrvTechMsg : SrvInfoBase
    {
        public string Text;
    }
}
