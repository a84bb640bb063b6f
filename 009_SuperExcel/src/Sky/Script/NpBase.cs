 /*
  * Script base type that is passed by reference across application domains and carries an np
  * field.
  */
 using System;
 using System.Data.OleDb;
 using NetRube;
 using NetRube.SYS;

//! base script
//-----------------------------------------
namespace Sky.Script
{
	public class NpBase: System.MarshalByRefObject
	{
		public  Sky.Script.NxOp np;
		public override object InitializeLifetimeService()
		{
			// A null lease means the remoting object never expires through lease timeout.
			return null;
		}
		static NpBase()
		{
		}
	}
}
