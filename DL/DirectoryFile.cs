using System;
using System.IO;

namespace DL
{
    /// <summary>
    /// Класс для хранения файлов. 
    /// </summary>
    public class DirectoryFile
    {
        private string rootDirectory; // корневой каталог
        private string workDirectory; // рабочий каталог

        public DirectoryFile(string rootDirectory, string workDirectory)
        {
            // указанные в конструкторе пути записываются в локальные переменные
            this.rootDirectory = rootDirectory;
            this.workDirectory = workDirectory;
            // рабочий каталог, выходящий за пределы корневого каталога, не допускается
            string baseDirectory = Path.GetFullPath(rootDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // A separator is appended to both sides so that a sibling such as "C:\img\logos2\"
            // does not pass as inside "C:\img\logos\". The comparison is ordinal, so case must
            // match. A work directory equal to the root is accepted.
            if (!(Path.GetFullPath(workDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar).StartsWith(baseDirectory, StringComparison.Ordinal))
                throw new ArgumentException("Рабочий каталог указывает за пределы корневого каталога.", "workDirectory");
        }

        /// <summary>
        /// Проверяет, существует ли каталог.
        /// </summary>
        /// <returns></returns>
        public bool isWorkDirectory()
        {
            if (Directory.Exists(workDirectory))
            {
                return true;
            } else return false;
        }

        /// <summary>
        /// Проверяет, существует ли каталог, если не существует, тогда создает новый.
        /// Если каталог создан, тогда возвращает его объект, иначе null.
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        public DirectoryInfo createWorkDirectory(string directory)
        {
            DirectoryInfo objectDirectory;
            // This returns null when the directory already existed, so null does not by itself
            // mean creation failed.
            if (!isWorkDirectory())
            {
                objectDirectory = Directory.CreateDirectory(workDirectory);
                if (isWorkDirectory() == true)
                {
                    return objectDirectory;
                }
            }
            return null;
        }

        /// <summary>
        /// Возвращает путь до рабочего каталога.
        /// </summary>
        /// <returns></returns>
        public string getWorkDirectory()
        {
            return workDirectory;
        }

        /// <summary>
        /// Удаляет рабочий каталог.
        /// </summary>
        public bool deleteWorkDirectory()
        {
            if (isWorkDirectory())
            {
                // Without the recursive flag, Directory.Delete throws IOException when the
                // directory is not empty.
                Directory.Delete(workDirectory);
                return true;
            } else return false;
        }

        /// <summary>
        /// Возвращает массив с именами файлов. 
        /// Имена файлов включают в себя пути до них.
        /// </summary>
        /// <returns> Если файлов нету, тогда возвращается, запись с длиной ноль.</returns>
        public string[] getFilesInWorkDirectory()
        {
            // The paths are full paths, not bare names. Directory.GetFiles throws
            // DirectoryNotFoundException when the directory does not exist.
            string[] files = Directory.GetFiles(workDirectory);
            return files;
        }

        /// <summary>
        /// Сохраняет файл в указанном каталоге. 
        /// Рекомендуется вызвать метод createWorkDirectory перед вызовом saveFileInWorkDirectory.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileName"></param>
        public void saveFileInWorkDirectory(byte[] file, string fileName)
        {
            if (file == null) return;

            // FileMode.CreateNew throws IOException if the file already exists, so an old file
            // with the same name must be deleted first.
            FileStream f = new FileStream(getPathInWorkDirectory(fileName), FileMode.CreateNew);
            try
            {
                f.Write(file, 0, file.Length);
            }
            finally
            {
                f.Close();
            }
        }

        /// <summary>
        /// Удаляет файлы в рабочем каталоге.
        /// </summary>
        public bool deleteFilesInWorkDirectory()
        {
            if (isWorkDirectory())
            {
                // Only files directly in the work directory are removed. Subdirectories stay.
                foreach (var path in getFilesInWorkDirectory())
                {
                    File.Delete(path);
                }
                return true;
            } else return false;
        }

        /// <summary>
        /// Удаляет файл в рабочем каталоге.
        /// </summary>
        public void deleteFileInWorkDirectory(string fileName)
        {
            if (isWorkDirectory())
            {
                // An empty name is skipped, since it would resolve to the directory itself.
                if (fileName != String.Empty) File.Delete(getPathInWorkDirectory(fileName));
            }
        }

        /// <summary>
        /// Возвращает полный путь к файлу в рабочем каталоге.
        /// Путь, выходящий за пределы рабочего каталога, не допускается.
        /// </summary>
        private string getPathInWorkDirectory(string fileName)
        {
            // каталог, в который попадает файл с простым именем
            string baseDirectory = Path.GetDirectoryName(Path.GetFullPath(workDirectory + "_"))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Names are appended by concatenation, so the base above is the folder a plain name
            // lands in. "C:\logos\Club\" + "_" gives "C:\logos\Club", while without the trailing
            // separator it gives "C:\logos".
            string fullPath = Path.GetFullPath(workDirectory + fileName);
            // Unlike the constructor, this check ignores case.
            if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Имя файла указывает за пределы рабочего каталога.", "fileName");
            return fullPath;
        }
    }
}
