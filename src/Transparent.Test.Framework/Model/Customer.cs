using System;

namespace Transparent.Test.Model
{
	#region .. Non C-Sharp Message Schema Class
	public class Customer
	{
		private string _p1 = null;
		private int _p2 = 0;
		private DateTime _p3 = DateTime.MinValue;
		private float _p4 = 0f;
		private CustomerType _p5;

		private string _p6 = null;

		public string Name
		{
			get { return _p1; }
			set { _p1 = value; }
		}

		public string Description
		{
			get { return _p6; }
			set { _p6 = value; }
		}
		
		public int Age
		{
			get { return _p2; }
			set { _p2 = value; }
		}

		public DateTime DOB
		{
			get { return _p3; }
			set { _p3 = value; }
		}

		public float SpendingLimit
		{
			get { return _p4; }
			set { _p4 = value; }
		}

		public CustomerType CustomerType
		{
			get { return _p5; }
			set { _p5 = value; }
		}

		public override string ToString()
		{
			string s1 = null;
			string s2 = null;
			string s3 = null;
			string s4 = null;
			string s5 = null;

			string s6 = null;
            
			s1 = (_p1 == null ? "EMPTY" : _p1.ToString());
			s2 = (_p2 == 0 ? "EMPTY" : _p2.ToString());
			s3 = (_p3 == DateTime.MinValue ? "EMPTY" : _p3.ToString());
			s4 = (_p4 == 0 ? "EMPTY" : _p4.ToString());
			s5 = (_p5.ToString()).ToString();

			s6 = (_p6 == null ? "EMPTY" : _p6.ToString());

			return string.Format("{0} {1} {2} {3} {4} {5}", s1, s2, s3, s4, s5, s6);
		}
	}
	#endregion

	public enum CustomerType
	{
		DEFAULT = 0,
		LIVE = 1
	}
}
