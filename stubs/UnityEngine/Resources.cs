// Stand-in for UnityEngine.Resources and TextAsset: text assets read from Assets/Resources beside
// the built assemblies.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_text;

		internal TextAsset(string text)
		{
			m_text = text;
		}

		public string text
		{
			get { return m_text; }
		}
	}

	public static class Resources
	{
		static readonly string[] s_extensions = { ".txt", ".csv", ".bytes", ".json", ".xml" };

		// path は Resources フォルダからの相対パス（拡張子なし）
		public static Object Load(string path, Type systemTypeInstance)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
			foreach (string ext in s_extensions)
			{
				// The requested type is ignored and any matching file comes back as a TextAsset,
				// whereas Unity returns only an asset of that type.
				if (File.Exists(basePath + ext)) return ReadText(basePath + ext, path);
			}
			return null;
		}

		// assetPath はプロジェクトからのパス（拡張子つき）
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			string fullPath = Path.Combine(AppContext.BaseDirectory, assetPath);
			return File.Exists(fullPath) ? ReadText(fullPath, Path.GetFileNameWithoutExtension(assetPath)) : null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		static TextAsset ReadText(string file, string name)
		{
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = name;
			return asset;
		}
	}
}
