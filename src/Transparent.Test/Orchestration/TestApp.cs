/*
 * A console harness for the orchestration library. Main creates the shared sender table and runs
 * only TestMapping. TestMapping fills a DefaultCustomerModel, copies its properties into a plain
 * Customer through a decorated transform command, appends timing XML to that command's logger and
 * opens the saved log. TestTrap validates a trap specification, writes and opens its constraint
 * report, builds the reported trap command by reflection and runs it. TestExploder attaches six
 * handlers that print nested tags. The read-only handler stores a FileStream in _currentSenderList
 * and recurses into its members to read property values back from it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Transparent.Test.Model;
using Transparent.Orchestration;
using Transparent.Orchestration.Trap;
using Transparent.Orchestration.Mappings;
using Transparent.Orchestration.Transform;
using Transparent.Orchestration.Decorator;
using Transparent.Tools;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace Transparent.Test.Orchestration
{
    public class TestApp
    {
        /// <summary>
        /// Stays null until Main creates it. Navigator_OnNavigateReadOnlyContent stores a
        /// FileStream here under "Item_01" and later reads it back to call the property getters of
        /// its members.
        /// </summary>
        public static Hashtable _currentSenderList;

        /// <summary>
        /// Test of Trap
        /// </summary>
        public static void TestTrap()
        {
            // The method group binds MyMethod with EventArgs, which matches the
            // EventHandler<EventArgs> signature.
            EventHandler<EventArgs> entryAction = MyMethod<EventArgs>;

            SpecificationTrap<EventArgs> spec = new SpecificationTrap<EventArgs>(entryAction, new object(), new EventArgs());

            // The entry action runs only while the specification holds; MyMethod then blocks until
            // a key is pressed.
            if (spec.IsValid())
            {
                entryAction(spec.Sender, spec.EventArgs);
            }

            Console.WriteLine(Environment.NewLine);

            SpecificationReporter reporter = new SpecificationReporter(spec);

            StringBuilder sb = new StringBuilder();

            sb.Append(reporter.ConstraintActivityAsXml());

            // A relative name, so the file lands in the working directory; WriteAllText overwrites
            // any earlier run.
            string filename = @"09042006_out.xml";

            File.WriteAllText(filename, sb.ToString());

            ProcessStartInfo viewer = new ProcessStartInfo(filename);
            // With shell execute, the OS opens the XML file in its associated application instead
            // of trying to run it as a program.
            viewer.UseShellExecute = true;
            Process.Start(viewer);

            // The trap command type comes from the specification's context descriptor; the check
            // below only prints when it matches exactly.
            Type trapper = spec.Context.Descriptor.Type;

            if(trapper == typeof(CommandTrap<SpecificationTrap<EventArgs>>))
            {
                Console.WriteLine("Hooray!");
            }

            CommandTrap<SpecificationTrap<EventArgs>> trapAction;

            try
            {
                // Passes the specification as the sole constructor argument and matches the type
                // name case-insensitively. A non-matching type makes the cast throw
                // InvalidCastException.
                trapAction = (CommandTrap<SpecificationTrap<EventArgs>>)trapper.Assembly.CreateInstance(trapper.FullName, true, BindingFlags.CreateInstance, null, new object[] { spec }, null, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            if (trapAction == null)
            {
                throw new InvalidCastException("Can't get an instance of CommandTrap!"); 
            }

            if (trapAction.Specification == null)
            {
                Console.WriteLine("Bad! Trap Command Spec is NULL!");
            }

            // After the trap command runs, the specification is checked again, so the entry action
            // can fire a second time.
            trapAction.Execute();

            if (spec.IsValid())
            {
                entryAction(spec.Sender, spec.EventArgs);
            }
        }

        /// <summary>
        /// Good Example of Exploder.  
        /// Print Out contents of array.  recursivley iterate over contents
        /// </summary>
        public static void TestExploder(IList list)
        {
            SpecificationNavigation navSpec = new SpecificationNavigation(list);

            Exploder navigator = new Exploder(new DefaultCustomerModel(), "test", navSpec);

            // Handlers must be attached before Execute, or navigation would run silently.
            navigator.BeforeNavigateContentChain += Navigator_BeforeNavigateContentChain;
            navigator.BeforeNavigateContent += Navigator_BeforeNavigateContent;
            navigator.OnNavigateReadOnlyContent += Navigator_OnNavigateReadOnlyContent;
            navigator.OnNavigateContent += Navigator_OnNavigateContent;
            navigator.AfterNavigateContent += Navigator_AfterNavigateContent;
            navigator.AfterNavigateContentChain += Navigator_AfterNavigateContentChain;

            navigator.Execute();
        }

        /// <summary>
        /// Test of Transform
        /// </summary>
        public static void TestMapping()
        {
            // Ticks are 100-nanosecond units; the difference becomes the ExecutionTime below.
            long initialTicks = DateTime.Now.Ticks;

            DefaultCustomerModel source = new DefaultCustomerModel();

            Customer target = new Customer();

            // Forwards to the model's processor, which starts at TraceLevel.Off.
            source.TraceLevel = TraceLevel.Warning;

            // Transformation Process
            source.Name = "JOHN DOE";
            source.Age = 25;
            source.DOB = Convert.ToDateTime("1/1/2000");
            source.CustomerType = CustomerType.DEFAULT;
            source.SpendingLimit = 1000;
            source.Description = "This is a default customer record";

            StringBuilder sb = new StringBuilder();
            // {2} is the tick count and {0}/{1} are the two objects; the <Activity> element opened
            // here is closed in the last AppendFormat.
            sb.AppendFormat("<Activity><Initial ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Initial>",source.ToString(),target.ToString(), initialTicks.ToString());
            
            CommandTransform transformer = new CommandTransform_Property2Property(source, target, true, false, new DecoratorTransform_Property2Property(new ProcessorDebug_Transform(source), true));
            transformer.Execute();

            long finalTicks = DateTime.Now.Ticks;
            sb.AppendFormat("<Final ticks='{2}'><Item id='o1'>{0}</Item><Item id='o2'>{1}</Item></Final>",source.ToString(), target.ToString(),finalTicks.ToString());
            // For example, a gap of 5,000,000 ticks prints as 00:00:00.5000000.
            sb.AppendFormat("<ExecutionTime>{0}</ExecutionTime></Activity>", new TimeSpan(finalTicks).Subtract(new TimeSpan(initialTicks)).ToString());

            // Appending to the command's logger makes the timing XML part of what SaveLogAsXml
            // writes.
            transformer.Logger.Append(sb.ToString());

            // The string returned by SaveLogAsXml is used as the file to open.
            ProcessStartInfo viewer = new ProcessStartInfo(FileProcessor.SaveLogAsXml(transformer));
            viewer.UseShellExecute = true;
            Process.Start(viewer);
        }

        [STAThread]
        public static void Main()
        {
            _currentSenderList = new Hashtable();

            TestMapping();
        }

        /// <summary>
        /// Ignores both arguments and only pauses until a key is pressed.
        /// </summary>
        public static void MyMethod<TEventArgs>(object sender, TEventArgs e)
        {
            Console.WriteLine("Press any key to continue.  Wait For it...");
            Console.ReadKey();
        }

        public static void Navigator_BeforeNavigateContentChain(IContentNavigator navigator, object sender, ControlFlowEventArgs e)
        {
            Console.WriteLine(string.Format("<Content model='{0}'>",sender.ToString()));
        }

        public static void Navigator_BeforeNavigateContent(IContentNavigator navigator, object sender)
        {
            Console.WriteLine(string.Format("<ContentSegment content='{0}'>", sender.ToString()));
        }

        public static void Navigator_OnNavigateReadOnlyContent(IContentNavigator navigator, object sender)
        {
            Console.WriteLine("<Item>");
            StringBuilder sbName = new StringBuilder();
            StringBuilder sbValue = new StringBuilder();

            try
            {
                if (sender is FileStream)
                {
                    // Hashtable.Add throws on a duplicate key, so a second FileStream lands in the
                    // catch and its exception text becomes the Value.
                    _currentSenderList.Add("Item_01", sender);
                    // GetMembers returns a MemberInfo array, which is an IList, so a new Exploder
                    // walks each member; those members then take the MemberInfo branch below.
                    TestExploder(sender.GetType().GetMembers());
                }

                if (sender is MemberInfo)
                {
                    sbName.Append(sender.ToString());
                    MemberInfo info = (MemberInfo)sender;

                    if (info.MemberType == MemberTypes.Property)
                    {
                        PropertyInfo pInfo = (PropertyInfo)info;
                        // Reads the property from the stored stream. A getter that throws or
                        // returns null (which makes ToString throw) is caught, and the exception
                        // text is printed as the value.
                        object result = pInfo.GetValue(_currentSenderList["Item_01"], null);

                        sbValue.Append(result.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                sbValue.Append(ex.ToString());
            }

            Console.WriteLine("<Name>");
            Console.WriteLine(string.Format("Read Only Content:  {0}",sbName));
            Console.WriteLine("</Name>");

            // Members that are not properties leave sbValue empty, so their Item has a Name but no
            // Value.
            if (sbValue.Length > 0)
            {
                Console.WriteLine("<Value>");
                Console.WriteLine(sbValue.ToString());
                Console.WriteLine("</Value>");
            }

            Console.WriteLine("</Item>");
        }

        /// <summary>
        /// The sender is passed by ref, but this handler only prints it.
        /// </summary>
        public static void Navigator_OnNavigateContent(IContentNavigator navigator, ref object sender)
        {
            Console.WriteLine("<Item>");
            Console.WriteLine(string.Format("Read Only Content:  {0}", sender.ToString()));
            Console.WriteLine("</Item>");
        }

        public static void Navigator_AfterNavigateContent(IContentNavigator navigator, object sender)
        {
            Console.WriteLine("</ContentSegment>");
        }

        public static void Navigator_AfterNavigateContentChain(IContentNavigator navigator, object sender)
        {
            Console.WriteLine("</Content>");
        }
    }

    /// <summary>
    /// Both pipe-delimited lists hold six property names; the first repeats Name where the second
    /// has Description.
    /// </summary>
    [MappingString("APPLY_DEFAULT", null, "Name|Age|DOB|SpendingLimit|CustomerType|Name", "Name|Age|DOB|SpendingLimit|CustomerType|Description", typeof(Transform_ObjectProperty2ObjectProperty), false)]

    public class DefaultCustomerModel : Customer, ITransparentModel
    {
        /// <summary>
        /// Each model owns its own Processor; Logger, Log and TraceLevel below forward to it.
        /// </summary>
        private Processor _processor = null;

        public DefaultCustomerModel():base()
        {
            // Starts with an empty log and TraceLevel.Off; TestMapping raises the level to
            // Warning.
            _processor = new Processor(this, new StringBuilder(), false, TraceLevel.Off);
        }

        public StringBuilder Logger { get { return _processor.Logger; } set { _processor.Logger = value; } }
        public string Log { get { return _processor.Log; } }
        public TraceLevel TraceLevel { get { return _processor.TraceLevel; } set { _processor.TraceLevel = value; } }
    }
}
