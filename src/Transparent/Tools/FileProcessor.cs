/*
 * Saves a command's log in the working directory as an XML file wrapped in a <Log> root. The file
 * is named after the command's type and the current tick count, and the method returns its full
 * path.
 */
using System;
using System.IO;

using Transparent.Orchestration.Transform;

namespace Transparent.Tools
{
	public class FileProcessor
	{
		public static string SaveLogAsXml(CommandTransform command)
		{
			string path = Path.GetFullPath(string.Format("{0}_{1}.xml", command.GetType().Name, DateTime.Now.Ticks));

			File.WriteAllText(path, string.Format("<Log>{0}</Log>", command.Log));

			return path;
		}
	}
}
