// Replacement for the maker's XUtils library (not served by any registry): common delegates.
namespace XUtils.Delegates
{
    public static class DelegatesUniversal
    {
        public delegate void DelegateUniversalVoidToVoid();
    }
}
