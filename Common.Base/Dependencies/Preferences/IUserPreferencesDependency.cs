namespace Common.Base.Dependencies.Preferences
{
    /// <summary>
    /// Almacén de preferencias del usuario en el dispositivo (llaves de <see cref="Constants.Base.GlobalConfig"/>).
    /// </summary>
    public interface IUserPreferencesDependency
    {
        void StoreStringValue(string key, string value);

        string GetStoredStringValue(string key);

        void StoreBoolValue(string key, bool value);

        bool GetStoredBoolValue(string key);

        void StoreIntValue(string key, int value);
    }
}
