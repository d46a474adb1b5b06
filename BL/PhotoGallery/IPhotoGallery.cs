using DL;

/// <summary>
/// Declared outside any namespace, so it is global.
/// </summary>
public enum EnumPhotoGallery
{
    All,
    OnlyPublish,
    OnlyNoPublish,
    /// <summary>
    /// PhotoGallery has no query of its own for RANDOM or ProfileDetail, so both list all of the
    /// user's photos.
    /// </summary>
    RANDOM,
    ProfileDetail
}

namespace BL.PhotoGallery
{
    public interface IPhotoGallery
    {
        /// <summary>
        /// Сохранить фотографию
        /// </summary>
        /// <param name="photo">Фото</param>
        void savePhoto(byte[] photo, string fileType);

        /// <summary>
        /// Получить html модели Галереи
        /// </summary>
        /// <param name="publish"></param>
        /// <returns></returns>
        string getHtmlModelGallery(EnumPhotoGallery publish);
    }
}
