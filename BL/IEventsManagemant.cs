using System;

namespace BL
{
    /// <summary>
    /// isEvent looks events up by name, while changeEvent and deleteImageEvent use the Guid. A
    /// rename through changeEvent can therefore be checked with isEvent first. The image comes as
    /// raw bytes, with its type given separately.
    /// </summary>
    public interface IEventsManagemant
    {
        /// <summary>
        /// Проверка существует ли event с таким именем
        /// </summary>
        /// <param name="NameEvent">Проверяемое имя</param>
        /// <returns></returns>
        bool isEvent(string NameEvent);

        /// <summary>
        /// Добавить Event
        /// </summary>
        /// <param name="NameEvent"></param>
        /// <param name="Text"></param>
        /// <param name="image"></param>
        /// <param name="imageType"></param>
        /// <param name="DateEventStart"></param>
        /// <param name="DateEventEnd"></param>
        void addEvent(string NameEvent, string Text, byte[] image, string imageType, DateTime DateEventStart, DateTime DateEventEnd);

        /// <summary>
        /// Изменить событие
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="Name"></param>
        /// <param name="Text"></param>
        /// <param name="image"></param>
        /// <param name="imageType"></param>
        /// <param name="DateEventStart"></param>
        /// <param name="DateEventEnd"></param>
        /// <param name="IsPublished"></param>
        void changeEvent(Guid guid, string Name, string Text, byte[] image, string imageType, DateTime DateEventStart,
             DateTime DateEventEnd, bool IsPublished);

        /// <summary>
        /// Удаление файла-картинки с папки и БД
        /// </summary>
        /// <param name="EventId"></param>
        void deleteImageEvent(Guid EventId);


    }
}
