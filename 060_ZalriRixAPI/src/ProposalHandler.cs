/*
 * Passes a proposal's field calculation and both validation steps to the handler given through
 * setdef, and reports no data to publish. setbase and setdef each keep only the first non-null
 * value they receive.
 */
namespace ZalriRix.API
{
	/// <summary>
	/// The lump-sum proposal: its fields are worked out and checked by the default handler.
	/// </summary>
	internal class ProposalHandler : MBObjStateHandler
	{
		private mbAPIDataHandler baseDH;

		private MBObjStateHandler defHandler;

		static ProposalHandler()
		{
			new mbAPIGlobal();
		}

		public void setbase(mbAPIDataHandler dh)
		{
			if (this.baseDH == null)
			{
				this.baseDH = dh;
			}
		}

		public void setdef(MBObjStateHandler def)
		{
			if (this.defHandler == null)
			{
				this.defHandler = def;
			}
		}

		public int calculateFields(mbAPIErrorHandler errHandler)
		{
			// Throws until setdef has supplied a handler, because defHandler is still null.
			return this.defHandler.calculateFields(errHandler);
		}

		public int validateObj(string strVerb, mbAPIErrorHandler eh)
		{
			return this.defHandler.validateObj(strVerb, eh);
		}

		public int validateFields(string strVerb, mbAPIErrorHandler eh)
		{
			return this.defHandler.validateFields(strVerb, eh);
		}

		public bool publishData()
		{
			return false;
		}
	}
}
