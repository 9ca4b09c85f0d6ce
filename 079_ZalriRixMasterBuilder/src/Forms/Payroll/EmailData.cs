/*
 * Holds one outgoing email for SendEmail: recipient, subject, body, attachment, optional send-date
 * text and an IsSent flag set after success.
 */
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	public class EmailData
	{
		public string Subject
		{
			get;
			set;
		}

		public string Message
		{
			get;
			set;
		}

		public string SendDate
		{
			get;
			set;
		} = string.Empty;


		public string Recipient
		{
			get;
			set;
		}

		public string EmployeeName
		{
			get;
			set;
		}

		public string DirectDepositPayStub
		{
			get;
			set;
		}

		public bool IsSent
		{
			get;
			set;
		}
	}
}
