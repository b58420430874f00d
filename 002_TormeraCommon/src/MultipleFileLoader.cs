/*
 * Tries a file on each registered loader in turn and builds a combined open-file filter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Tormera.Common {
    public class MultipleFileLoader : IFileLoader {
        public MultipleFileLoader() {
            Loaders = new List<IFileLoader>();
        }

        public bool Load(string filename, FileLoaderDelegate callback) {
            // With * or ?, the name is expanded in its own directory only, and each match goes to
            // the loaders until one accepts. The result is true if any file loaded; Count walks
            // every match, unlike Any.
            if (filename.IndexOfAny(new[] { '*', '?' }) >= 0) {
                var matchedFileLoad = FileUtility.Glob(filename, SearchOption.TopDirectoryOnly).Count(fullFileName => Loaders.Any(loader => loader.Load(fullFileName, callback)));
                return matchedFileLoad > 0;
            } else {
                return Loaders.Any(loader => loader.Load(filename, callback));
            }
        }

        public string Identifier => string.Empty;

        public string FilterString {
            get {
                var filterList = Loaders.Select(s => s.FilterString).ToList();
                // Appended last, after each loader's own filter pair.
                filterList.Add(@"All files (*.*)|*.*");
                return string.Join(@"|", filterList.ToArray());
            }
        }

        public void Add(IFileLoader loader) {
            if (loader == null) return;
            Loaders.Add(loader);
        }

        public IList<IFileLoader> Loaders { get; private set; }
    }
}
