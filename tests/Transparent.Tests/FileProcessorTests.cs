/*
 * Checks that SaveLogAsXml writes a file with a rooted path whose content parses as one <Log>
 * element holding the command's trace entries.
 */
using System.IO;
using System.Xml;

using Xunit;

using Transparent.Orchestration.Transform;
using Transparent.Test.Model;
using Transparent.Test.Orchestration;
using Transparent.Tools;

namespace Transparent.Tests
{
	public class FileProcessorTests
	{
		[Fact]
		public void SaveLogAsXmlWritesTheCommandsLogInsideOneRootElement()
		{
			MappedCustomerModel model = new MappedCustomerModel();
			CommandTransform command = new CommandTransform_Property2Property(model, new Customer(), true, false,
				new Transparent.Orchestration.Decorator.DecoratorTransform_Property2Property(new ProcessorDebug_Transform(model), true));

			model.Name = "JOHN DOE";
			command.Execute();
			// Appended through the model's Logger after the run. With the six entries from the
			// run, this makes seven children, and index 5 is the last trace entry.
			command.Logger.Append("<Activity />");

			string path = FileProcessor.SaveLogAsXml(command);
			XmlDocument document = new XmlDocument();

			document.Load(path);
			File.Delete(path);

			Assert.True(Path.IsPathRooted(path));
			Assert.Equal(7, document.DocumentElement.ChildNodes.Count);
			Assert.Equal("Name -> Description = JOHN DOE", document.DocumentElement.ChildNodes[5].InnerText);
		}
	}
}
