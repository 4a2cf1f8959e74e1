/*
 * Plain data object holding a customer's name, age, birth date, spending limit, type and
 * description. Its ToString prints the six values space-separated in that order and writes EMPTY
 * for each field still at its default.
 */
using System;

namespace Transparent.Test.Model
{
	#region .. Non C-Sharp Message Schema Class
	public class Customer
	{
		private string _name = null;
		private int _age = 0;
		private DateTime _dob = DateTime.MinValue;
		private float _spendingLimit = 0f;
		private CustomerType _customerType;

		private string _description = null;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		
		public int Age
		{
			get { return _age; }
			set { _age = value; }
		}

		public DateTime DOB
		{
			get { return _dob; }
			set { _dob = value; }
		}

		public float SpendingLimit
		{
			get { return _spendingLimit; }
			set { _spendingLimit = value; }
		}

		public CustomerType CustomerType
		{
			get { return _customerType; }
			set { _customerType = value; }
		}

		/// <summary>
		/// Each default (null, 0, DateTime.MinValue, 0f) prints as EMPTY, so a real age or limit of
		/// 0 prints the same as an unset one. A fresh instance prints EMPTY EMPTY EMPTY EMPTY
		/// DEFAULT EMPTY, because the enum field always prints its name.
		/// </summary>
		public override string ToString()
		{
			string name = null;
			string age = null;
			string dob = null;
			string spendingLimit = null;
			string customerType = null;

			string description = null;
            
			name = (_name == null ? "EMPTY" : _name);
			age = (_age == 0 ? "EMPTY" : _age.ToString());
			dob = (_dob == DateTime.MinValue ? "EMPTY" : _dob.ToString());
			spendingLimit = (_spendingLimit == 0 ? "EMPTY" : _spendingLimit.ToString());
			customerType = _customerType.ToString();

			description = (_description == null ? "EMPTY" : _description);

			return string.Format("{0} {1} {2} {3} {4} {5}", name, age, dob, spendingLimit, customerType, description);
		}
	}
	#endregion

	public enum CustomerType
	{
		DEFAULT = 0,
		LIVE = 1
	}
}
