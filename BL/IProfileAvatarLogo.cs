namespace BL
{
    /// <summary>
    /// Only the description methods take a user name. The avatar, logo and profile-name members act
    /// on whichever profile the implementation is bound to.
    /// </summary>
    public interface IProfileAvatarLogo
    {
        /// <summary>
        /// Существует ли запись аватарки или логотипа
        /// </summary>
        /// <returns></returns>
        bool isProfileAvatarLogo();

        /// <summary>
        /// Взять аватарку или логотип
        /// </summary>
        /// <returns></returns>
        string getProfileAvatarLogo();

        /// <summary>
        /// Установка аватарки и логотипа
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        string setProfileAvatarLogo(string fileName);

        /// <summary>
        /// Удалить запись и файл аватарки или логотипа
        /// </summary>
        /// <returns></returns>
        bool deleteProfileAvatarLogo();

        /// <summary>
        /// Получить имя профиля
        /// </summary>
        /// <returns></returns>
        string getProfileName();

        /// <summary>
        /// Получить Description
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        string getUserDescription(string userName);

        /// <summary>
        /// Вставить UserDescription
        /// </summary>
        /// <param name="desc"></param> 
        void setUserDescription(string desc, string userName);

    }
}
