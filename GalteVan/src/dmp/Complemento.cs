/*
 * Serializable Persiste subclass that only stores values: each private field has a virtual
 * property that reads or writes it directly, with no checks and no conversion.
 */
using System;
namespace GalteVan.dmp
{
	[Serializable]
	public class Complemento : GalteVan.PST.Persiste {
		#region Member Variables
		
		private int iD;
		private string cOMPLEMENTO;
		private string dESCRICAO;
		private string eXTENSAO;
		/// <summary>
		/// TRABALHO and WEB are nullable chars, so null stays distinct from every character value,
		/// a blank included, and callers must test HasValue before reading them.
		/// </summary>
		private char? tRABALHO;
		private char? wEB;

		#endregion

		#region Constructors

		public Complemento() {
		}

		#endregion

		#region Public Properties

		public virtual int ID
		{
			get {return iD; }
			set {iD = value; }
		}

		public virtual string COMPLEMENTO
		{
			get {return cOMPLEMENTO; }
			set {cOMPLEMENTO = value; }
		}

		public virtual string DESCRICAO
		{
			get {return dESCRICAO; }
			set {dESCRICAO = value; }
		}

		public virtual string EXTENSAO
		{
			get {return eXTENSAO; }
			set {eXTENSAO = value; }
		}

		public virtual char? TRABALHO
		{
			get {return tRABALHO; }
			set {tRABALHO = value; }
		}

		public virtual char? WEB
		{
			get {return wEB; }
			set {wEB = value; }
		}
		#endregion

    }
}
