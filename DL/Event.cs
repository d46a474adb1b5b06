using System;

namespace DL
{
    public class Event
    {
        private Guid eventId;
        /// <summary>
        /// Nullable, so null is a third state separate from published and unpublished.
        /// </summary>
        private bool? publish;
        private string name;
        private DateTime created;
        private string text;
        private string image;
        private DateTime dateEventStart;
        private DateTime dateEventEnd;

        /// <summary>
        /// Идентификатор события.
        /// </summary>
        public Guid EventId { get => eventId; set => eventId = value; }
        /// <summary>
        /// Опубликовано или не опубликовано.
        /// </summary>
        public bool? Publish { get => publish; set => publish = value; }
        /// <summary>
        /// Название события.
        /// </summary>
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// Дата создания события.
        /// </summary>
        public DateTime Created { get => created; set => created = value; }
        /// <summary>
        /// Описание события.
        /// </summary>
        public string Text { get => text; set => text = value; }
        /// <summary>
        /// Путь к изображению.
        /// </summary>
        public string Image { get => image; set => image = value; }
        /// <summary>
        /// Дата начала события.
        /// </summary>
        public DateTime DateEventStart { get => dateEventStart; set => dateEventStart = value; }
        /// <summary>
        /// Дата окончания события.
        /// </summary>
        public DateTime DateEventEnd { get => dateEventEnd; set => dateEventEnd = value; }

        /// <summary>
        /// Only the five passed values are set. EventId and Created keep their type defaults and
        /// Publish stays null.
        /// </summary>
        public Event(string Name, string Text, string Image, DateTime DateEventStart, DateTime DateEventEnd)
        {
            this.Name = Name;
            this.Text = Text;
            this.Image = Image;
            // Start and end dates are stored as given, with no check that the start comes before
            // the end.
            this.DateEventStart = DateEventStart;
            this.DateEventEnd = DateEventEnd;
        }

    }
}
