/*
 * Runs a series of orchestration tests and collects their output as XML-like text in the shared
 * static message builder, which Main writes to a file and opens through the shell. Main clears
 * that builder and the sender table, then runs a trap check and then a mapping run twice. The
 * second mapping run reuses the command and decorator cached in static fields. After that come
 * three timed copies of the same values from a MappedCustomerModel to a Customer (by hand, through
 * PropertyInfo and through InvokeMember), and then a navigation over the referenced assemblies.
 * Main writes tags around each test, so the order of these calls sets the layout of the document.
 */
using System;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Diagnostics;

using Transparent;
using Transparent.Orchestration;
using Transparent.Orchestration.Mappings;
using Transparent.Orchestration.Trap;
using Transparent.Orchestration.Decorator;
using Transparent.Orchestration.Transform;
using Transparent.Test.Model;

namespace Transparent.Test.Orchestration
{
	#region .. Test Host Application
	public class TestHost_Orchestration
	{
		/// <summary>
		/// Every test and handler appends to this builder. Main replaces it before the first test
		/// runs.
		/// </summary>
		public static StringBuilder message = new StringBuilder();

		public delegate void MyProcessLauncher();
		public delegate void MyListProcessLauncher(IList list);

		/// <summary>
		/// Stores objects found during navigation, keyed by name, so that a later property visit
		/// can read values from them. Main creates it before any test runs.
		/// </summary>
		public static Hashtable _currentSenderList = null;

		/// <summary>
		/// Built on the first TestMapping call and kept for later calls. A non-null value switches
		/// TestMapping to its cached path.
		/// </summary>
		public static CommandTransform _cmd = null;
		public static DecoratorTransform_Property2Property _decorator = null;

		/// <summary>
		/// Builds a trap around MyMethod and calls the handler only if the trap's specification is
		/// valid, then writes the constraint report. It then creates the command type named by the
		/// trap's context through reflection, with the trap as the only constructor argument. It
		/// executes that command and checks validity again, so the handler can run zero, one or two
		/// times.
		/// </summary>
		public static void TestTrap()
		{
			EventHandler<EventArgs> handler =
				new EventHandler<EventArgs> (MyMethod);

			SpecificationTrap<EventArgs> spec =
				new SpecificationTrap<EventArgs>(handler, new object (), new EventArgs ());

			if(spec.IsValid())
			{
				handler(spec.Sender, spec.EventArgs);
			}

			SpecificationReporter reporter = new SpecificationReporter(spec);

			message.Append(reporter.ConstraintActivityAsXml());

			Type commandType = spec.Context.Descriptor.Type;

			if(commandType == typeof(CommandTrap<SpecificationTrap<EventArgs>>))
			{
				message.AppendFormat("<CommandType>{0}</CommandType>", commandType.ToString());
			}

			CommandTrap<SpecificationTrap<EventArgs>> command = null;

			try
			{
				object[] commandArgs = {spec};
				
				// CreateInstance with these arguments looks for a constructor that accepts the
				// specification. A null result turns into an InvalidCastException below.
				command =
					(CommandTrap<SpecificationTrap<EventArgs>>) commandType.Assembly.CreateInstance(
					commandType.FullName,
					true,
					BindingFlags.CreateInstance,
					null, 
					commandArgs,
					null,
					null);
			}
			catch(Exception exc)
			{
				throw exc;
			}

			if(command == null)
			{
				throw new InvalidCastException("Can't get an instance of CommandTrap!");
			}

			if(command.Specification == null)
			{
				message.AppendFormat("Bad! Trap Command Spec is NULL!");
			}

			command.Execute();

			if(spec.IsValid())
			{
				handler(spec.Sender, spec.EventArgs);
			}
		}

		/// <summary>
		/// Generic over the event argument type. The EventHandler&lt;EventArgs&gt; in TestTrap
		/// binds it with TEventArgs as EventArgs.
		/// </summary>
		public static void MyMethod<TEventArgs>(
			object sender, TEventArgs e)
		{
			message.AppendFormat("<message>Press any key to continue.  Wait For it...</message>");
		}

		/// <summary>
		/// Wraps the list in a navigation specification and passes it to an Exploder along with a
		/// new MappedCustomerModel. The handlers below write nested Content, ContentSegment and
		/// Item tags, and each Before handler's opening tag is closed by the matching After
		/// handler.
		/// </summary>
		public static void TestExploder(IList list)
		{
			SpecificationNavigation nav = new SpecificationNavigation(list);

			Exploder exploder = new Exploder(
				new MappedCustomerModel(), "test", nav);

			exploder.BeforeNavigateContentChain += 
			new ContentNavigationChainDelegate(Navigator_BeforeNavigateContentChain);

			exploder.BeforeNavigateContent +=
			new ContentNavigationReadOnlyDelegate(Navigator_BeforeNavigateContent);

			exploder.OnNavigateReadOnlyContent +=
			new ContentNavigationReadOnlyDelegate(Navigator_OnNavigateReadOnlyContent);

			exploder.OnNavigateContent +=
			new ContentNavigationDelegate(Navigator_OnNavigateContent);

			exploder.AfterNavigateContent +=
			new ContentNavigationReadOnlyDelegate(Navigator_AfterNavigateContent);

			exploder.AfterNavigateContentChain +=
			new ContentNavigationReadOnlyDelegate(Navigator_AfterNavigateContentChain);

			exploder.Execute();
		}

		public static void Navigator_BeforeNavigateContentChain(IContentNavigator navigator, object sender, ControlFlowEventArgs e)
		{
			message.AppendLine
				(string.Format("<Content model='{0}'>", sender.ToString()));
		}

		public static void Navigator_BeforeNavigateContent(IContentNavigator navigator, object sender)
		{
			message.AppendLine
				(string.Format("<ContentSegment content='{0}'>", sender.ToString()));
		}

		public static void Navigator_OnNavigateReadOnlyContent(IContentNavigator navigator, object sender)
		{
			message.AppendLine("<Item>");

			StringBuilder sb_name = new StringBuilder();
			StringBuilder sb_value = new StringBuilder();

			try
			{
				// A FileStream is stored under Item_01 and its members are navigated recursively,
				// so that properties visited next can be read from it. Hashtable.Add throws when
				// the key already exists, and that exception is handled by the catch below.
				if(sender is System.IO.FileStream)
				{
					_currentSenderList.Add("Item_01", sender);

					TestExploder(
						sender.GetType().GetMembers());
				}

				if(sender is MemberInfo)
				{
					sb_name.Append(sender.ToString());

					MemberInfo mh = (MemberInfo) sender;

					// Only properties get a value read. Other members write just their name.
					// GetValue runs against whatever is stored under Item_01, and if nothing is
					// stored there the reflection error is caught and written as the value.
					if(mh.MemberType == MemberTypes.Property)
					{
						PropertyInfo pi = (PropertyInfo) mh;

						object currentvalue = pi.GetValue(
							_currentSenderList["Item_01"], null);

						sb_value.Append(currentvalue.ToString());
					}
				}

			}
			catch(Exception exc)
			{
				// Any exception text becomes the Value, so one failing member does not stop the
				// navigation.
				sb_value.Append(exc.ToString());
			}

			message.AppendLine("<Name>");
			message.AppendLine(string.Format("Read Only Content:  {0}", sb_name));
			message.AppendLine("</Name>");

			// The Value element is left out when nothing was read.
			if(sb_value.Length > 0)
			{
				message.AppendLine("<Value>");
				message.AppendLine(sb_value.ToString());
				message.AppendLine("</Value>");
			}

			message.AppendLine("</Item>");
		}

		/// <summary>
		/// Takes the sender by reference because the delegate requires it, but only writes out its
		/// text.
		/// </summary>
		public static void Navigator_OnNavigateContent(IContentNavigator navigator, ref object sender)
		{
			message.AppendLine("<Item>");

			message.AppendLine(string.Format("Read Only Content:  {0}", sender.ToString()));

			message.AppendLine("</Item>");
		}

		public static void Navigator_AfterNavigateContent(IContentNavigator navigator, object sender)
		{
			message.AppendLine
				("</ContentSegment>");
		}

		public static void Navigator_AfterNavigateContentChain(IContentNavigator navigator, object sender)
		{
			message.AppendLine
				("</Content>");
		}

		/// <summary>
		/// Times a plain assignment copy as a baseline for the reflection copies below. The start
		/// tick is taken before the models are built, so the measured span includes setup and
		/// formatting as well as the copy. Description receives Name, which matches the last
		/// Name-to-Description pair in the model's attribute.
		/// </summary>
		public static void TestManualObjectCopy()
		{
			long t1 = DateTime.Now.Ticks;

			MappedCustomerModel m = new MappedCustomerModel();
			Customer c = new Customer();

			m.TraceLevel = System.Diagnostics.TraceLevel.Off;
			m.Name = "JOHN DOE";
			m.Age = 25;
			m.DOB = Convert.ToDateTime("1/1/2000");
			m.CustomerType = CustomerType.DEFAULT;
			m.SpendingLimit = 1000f;
			m.Description = "This is a default customer record";

			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("<Activity><Initial ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Initial>", m.ToString(), c.ToString(), t1.ToString());

			c.Name = m.Name;
			c.Age = m.Age;
			c.DOB = m.DOB;
			c.CustomerType = m.CustomerType;
			c.SpendingLimit = m.SpendingLimit;
			c.Description = m.Name;

			long t2 = DateTime.Now.Ticks;

			sb.AppendFormat("<Final ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Final>", m.ToString(), c.ToString(), t2.ToString());

			// Both tick counts become TimeSpans and are subtracted. For example, a gap of 10,000
			// ticks prints as 00:00:00.0010000.
			sb.AppendFormat("<ExecutionTime>{0}</ExecutionTime></Activity>", new TimeSpan(t2).Subtract(new TimeSpan(t1)).ToString());
			
			message.Append(sb.ToString());
		}

		/// <summary>
		/// Copies the six values by name through Type.InvokeMember with SetProperty. Each property
		/// is looked up on the model's type and applied to the Customer, which MappedCustomerModel
		/// derives from.
		/// </summary>
		public static void TestReflectionObjectCopy_BindingFlags()
		{
			long t1 = DateTime.Now.Ticks;

			MappedCustomerModel m = new MappedCustomerModel();
			Customer c = new Customer();

			m.TraceLevel = System.Diagnostics.TraceLevel.Off;
			m.Name = "JOHN DOE";
			m.Age = 25;
			m.DOB = Convert.ToDateTime("1/1/2000");
			m.CustomerType = CustomerType.DEFAULT;
			m.SpendingLimit = 1000f;
			m.Description = "This is a default customer record";

			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("<Activity><Initial ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Initial>", m.ToString(), c.ToString(), t1.ToString());

			m.GetType().InvokeMember(
				"Name",
				BindingFlags.SetProperty | 
				BindingFlags.Instance    |
				BindingFlags.Public, null, c, new object[]{m.Name});

			m.GetType().InvokeMember(
				"Age",
				BindingFlags.SetProperty | 
				BindingFlags.Instance    |
				BindingFlags.Public, null, c, new object[]{m.Age});

			m.GetType().InvokeMember(
				"DOB",
				BindingFlags.SetProperty | 
				BindingFlags.Instance    |
				BindingFlags.Public, null, c, new object[]{m.DOB});

			m.GetType().InvokeMember(
				"CustomerType",
				BindingFlags.SetProperty | 
				BindingFlags.Instance    |
				BindingFlags.Public, null, c, new object[]{m.CustomerType});

			m.GetType().InvokeMember(
				"SpendingLimit",
				BindingFlags.SetProperty | 
				BindingFlags.Instance    |
				BindingFlags.Public, null, c, new object[]{m.SpendingLimit});

			m.GetType().InvokeMember(
				"Description",
				BindingFlags.SetProperty | 
				BindingFlags.Instance    |
				BindingFlags.Public, null, c, new object[]{m.Description});

			long t2 = DateTime.Now.Ticks;

			sb.AppendFormat("<Final ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Final>", m.ToString(), c.ToString(), t2.ToString());

			sb.AppendFormat("<ExecutionTime>{0}</ExecutionTime></Activity>", new TimeSpan(t2).Subtract(new TimeSpan(t1)).ToString());
			
			message.Append(sb.ToString());

		}

		/// <summary>
		/// Looks up each property by name on the Customer and sets it through PropertyInfo.SetValue
		/// with no index arguments. GetProperty returns null for a name that is not a public
		/// property, and SetValue would then throw.
		/// </summary>
		public static void TestReflectionObjectCopy()
		{
			long t1 = DateTime.Now.Ticks;

			MappedCustomerModel m = new MappedCustomerModel();
			Customer c = new Customer();

			m.TraceLevel = System.Diagnostics.TraceLevel.Off;
			m.Name = "JOHN DOE";
			m.Age = 25;
			m.DOB = Convert.ToDateTime("1/1/2000");
			m.CustomerType = CustomerType.DEFAULT;
			m.SpendingLimit = 1000f;
			m.Description = "This is a default customer record";

			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("<Activity><Initial ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Initial>", m.ToString(), c.ToString(), t1.ToString());

			PropertyInfo property = null;

			#region .. Approach A
			
			// Name
			property = c.GetType().GetProperty("Name");
			property.SetValue(c, m.Name, null);

			// Age
			property = c.GetType().GetProperty("Age");
			property.SetValue(c, m.Age, null);

			// DOB
			property = c.GetType().GetProperty("DOB");
			property.SetValue(c, m.DOB, null);

			// CustomerType
			property = c.GetType().GetProperty("CustomerType");
			property.SetValue(c, m.CustomerType, null);

			// SpendingLimit
			property = c.GetType().GetProperty("SpendingLimit");
			property.SetValue(c, m.SpendingLimit, null);

			// Description
			property = c.GetType().GetProperty("Description");
			property.SetValue(c, m.Name, null);

			#endregion

			long t2 = DateTime.Now.Ticks;

			sb.AppendFormat("<Final ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Final>", m.ToString(), c.ToString(), t2.ToString());

			sb.AppendFormat("<ExecutionTime>{0}</ExecutionTime></Activity>", new TimeSpan(t2).Subtract(new TimeSpan(t1)).ToString());
			

			message.Append(sb.ToString());
		}

		/// <summary>
		/// Runs the attribute-driven mapping from a MappedCustomerModel to a Customer under the
		/// APPLY_DEFAULT tag. The first call builds a debug decorator and a property-to-property
		/// command and keeps both in static fields. Later calls instead clear the command's logger
		/// and point it at the new model and view. When the decorator already exists, the name gets
		/// a Round #2 suffix, which marks the cached run in the output.
		/// </summary>
		public static void TestMapping()
		{
			long t1 = DateTime.Now.Ticks;

			MappedCustomerModel m = new MappedCustomerModel();
			Customer c = new Customer();

			m.TraceLevel = System.Diagnostics.TraceLevel.Warning;
			m.Name = "JOHN DOE";

			if(_decorator != null)
			{
				m.Name = m.Name + " - Round #2";
			}

			m.Age = 25;
			m.DOB = Convert.ToDateTime("1/1/2000");
			m.CustomerType = CustomerType.DEFAULT;
			m.SpendingLimit = 1000f;
			m.Description = "This is a default customer record";

			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("<Activity><Initial ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Initial>", m.ToString(), c.ToString(), t1.ToString());

			if(_cmd == null && _decorator == null)
			{
				// DECORATE CONTENT FOR DEBUG AND NAVIGATTION PURPOSES ONLY
				_decorator = new DecoratorTransform_Property2Property(
					new ProcessorDebug_Transform(m), true);

				// COMMAND THAT WILL RESOLVE MAPPING ON CONTENT SENT FROM CLIENT
				// WARNING:  IF YOU DO NOT DECORATE CONTENT THAT SHOULD BE DECORATED
				//           THEN PROCESSOR CANNOT PROMOTE WARNINGS FROM ITSELF
				//           THIS IS OPTIONAL AS A Decorator IS NOT REQUIRED!
				_cmd = new Transparent.Orchestration.Transform.CommandTransform_Property2Property(m, c, true, false, _decorator);

			}
			else
			{
				// Removing the full length empties the builder, so the log holds only this run's
				// text.
				_cmd.Logger = _cmd.Logger.Remove(0, _cmd.Logger.Length);
				_cmd.Model =  m;
				_cmd.View = c;
			}

			// Matches the first argument of the MappingString attribute on MappedCustomerModel.
			_cmd.Tag = "APPLY_DEFAULT";

			_cmd.Execute();

			long t2 = DateTime.Now.Ticks;

			// Decorator warnings go into the output only when Attempted is false, and are then
			// cleared.
			if(_decorator.Attempted == false)
			{
				sb.Append(_decorator.Warnings.ToString());

				_decorator.Warnings = null;
			}			

			sb.AppendFormat("<Final ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Final>", m.ToString(), c.ToString(), t2.ToString());

			sb.AppendFormat("<ExecutionTime>{0}</ExecutionTime></Activity>", new TimeSpan(t2).Subtract(new TimeSpan(t1)).ToString());
			
			// The activity text is added to the command's logger and the whole log is copied into
			// message, so the processor's log lines and the timing appear together.
			_cmd.Logger.Append(sb.ToString());
			message.Append(_cmd.Log);
		}

		#region .. Main Entry Point
		[STAThread]
		public static void Main()
		{
			_currentSenderList = new Hashtable();
			message = new StringBuilder();

			message.AppendFormat("<OrchestrationTest>");

			message.AppendFormat("<TestTrap>");
			Execute(new MyProcessLauncher(TestTrap));
			message.AppendFormat("</TestTrap>");

			message.AppendFormat("<TestMapping>");
			Execute(new MyProcessLauncher(TestMapping));
			message.AppendFormat("</TestMapping>");

			message.AppendFormat("<TestCachedMapping>");
			Execute(new MyProcessLauncher(TestMapping));
			message.AppendFormat("</TestCachedMapping>");

			message.AppendFormat("<ManualObjectCopy>");
			Execute(new MyProcessLauncher(TestManualObjectCopy));
			message.AppendFormat("</ManualObjectCopy>");

			message.AppendFormat("<ReflectionObjectCopy>");
			Execute(new MyProcessLauncher(TestReflectionObjectCopy));
			message.AppendFormat("</ReflectionObjectCopy>");

			message.AppendFormat("<ReflectionObjectCopy_BindingFlags>");
			Execute(new MyProcessLauncher(TestReflectionObjectCopy_BindingFlags));
			message.AppendFormat("</ReflectionObjectCopy_BindingFlags>");

			message.AppendFormat("<TestExploder>");
			// The array of referenced assembly names is passed as the IList to navigate.
			Execute(new MyListProcessLauncher(TestExploder), Assembly.GetExecutingAssembly().GetReferencedAssemblies());
			message.AppendFormat("</TestExploder>");

			message.AppendFormat("</OrchestrationTest>");

			// The output is written under a relative name in the working directory.
			// UseShellExecute then opens it with the system's handler for that file type.
			string path = "09042006_out.xml";

			System.IO.File.WriteAllText(path, message.ToString());

			System.Diagnostics.ProcessStartInfo viewer = new System.Diagnostics.ProcessStartInfo(path);
			viewer.UseShellExecute = true;
			System.Diagnostics.Process.Start(viewer);
		}

		/// <summary>
		/// Both overloads only invoke the delegate, which gives every test the same entry point.
		/// </summary>
		public static void Execute(MyProcessLauncher proc)
		{
			proc.Invoke();
		}

		public static void Execute(MyListProcessLauncher proc, IList list)
		{
			proc.Invoke(list);
		}


		#endregion
	}
	#endregion

	#region .. Non C-Sharp Model Class

	/// <summary>
	/// The two pipe-separated lists pair up by position: Name to Name, Age to Age, DOB to DOB,
	/// SpendingLimit to SpendingLimit, CustomerType to CustomerType, and Name to Description.
	/// </summary>
	[MappingString("APPLY_DEFAULT", null,
		"Name|Age|DOB|SpendingLimit|CustomerType|Name", 
		"Name|Age|DOB|SpendingLimit|CustomerType|Description",
		typeof(Transparent.Orchestration.Mappings.Transform_ObjectProperty2ObjectProperty), false)]

	public class MappedCustomerModel : Customer, ITransparentModel
	{
		/// <summary>
		/// Holds the log and trace state, and the ITransparentModel members only pass through to
		/// it.
		/// </summary>
		private Processor _processor;

		/// <summary>
		/// The Processor receives this instance, an empty log builder, false and TraceLevel.Off.
		/// Tracing therefore stays off until TraceLevel is set, as TestMapping does with Warning.
		/// </summary>
		public MappedCustomerModel()
		{
			_processor = new Processor(
				this, 
				new StringBuilder(), 
				false, 
				TraceLevel.Off);
		}

		#region .. Property ITransparentModel Members
		public StringBuilder Logger
		{
			get
			{
				return _processor.Logger;
			}
			set
			{
				_processor.Logger = value;
			}
		}

		public string Log
		{
			get { return _processor.Log; }
		}

		public TraceLevel TraceLevel
		{
			get
			{
				return _processor.TraceLevel;
			}
			set
			{
				_processor.TraceLevel = value;
			}
		}
		#endregion
	}
	#endregion
}
