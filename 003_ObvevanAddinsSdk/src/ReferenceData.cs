/*
 * Holds a keyed byte payload with a lifecycle state and keeps an uppercase hex MD5 digest in step
 * with the payload. The digest is recomputed on every Data assignment, and disposing clears both
 * the payload and the digest.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;

namespace Obvevan.Addins.Sdk {
	public sealed class ReferenceData : IDisposable {
		public ReferenceData() {
			State = ReferenceDataState.Uninitialized;
		}

		#region Properties
		public Guid Key {
			get;
			set;
		}

		private byte[] data;
		public byte[] Data {
			get { return data; }
			// Each assignment recomputes Hashkey, and assigning null clears it.
			set {
				data = value;
				if (Data == null) {
					hashkey = null;
				}
				else {
					byte[] hash;
					using (MD5 md5 = MD5.Create()) {
						hash = md5.ComputeHash(data);
					}
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < hash.Length; i++) {
						// X2 gives two uppercase hex digits per byte, so the 16-byte MD5 hash
						// becomes a 32-character string.
						sb.Append(hash[i].ToString("X2", CultureInfo.InvariantCulture));
					}
					hashkey = sb.ToString();
				}
			}
		}

		public ReferenceDataState State {
			get;
			set;
		}

		private string hashkey = null;
		public string Hashkey {
			get { return hashkey; }
		}
		#endregion

		#region IDisposable members
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~ReferenceData() {
			Dispose(false);
		}

		/// <summary>
		/// Only the explicit Dispose path clears Data; the finalizer path leaves managed state
		/// alone.
		/// </summary>
		void Dispose(bool disposing) {
			if (disposing) {
				Data = null;
			}
		}
		#endregion
	}
}
