// Stands in for Microsoft XNA Framework 3.1 (not served by any registry): loads the placeholder
// files in the content folder instead of compiled .xnb assets.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        /// <summary>
        /// Relative to the working folder.
        /// </summary>
        public string RootDirectory { get; set; } = "";

        /// <summary>
        /// Loads the file named by the asset, with any extension, under RootDirectory; either slash
        /// separates folders. The same asset name gives back the same object.
        /// </summary>
        public T Load<T>(string assetName)
        {
            if (loaded.TryGetValue(assetName, out object asset))
                return (T)asset;

            string path = Path.Combine(RootDirectory, assetName.Replace('\\', '/'));
            string folder = Path.GetDirectoryName(path);
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");

            if (typeof(T) == typeof(Texture2D))
                asset = new Texture2D(files[0]);
            else if (typeof(T) == typeof(SpriteFont))
                asset = new SpriteFont(files[0]);
            else
                asset = new Effect();
            loaded[assetName] = asset;
            return (T)asset;
        }
    }
}
