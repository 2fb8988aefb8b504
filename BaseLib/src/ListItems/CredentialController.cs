/*
 * Builds a checked list of all cached credentials, ticking those whose id is in
 * enabledCredentials. The same items are kept in CredentialList, so callers can read IsEnabled and
 * IsChanged after editing. The ItemCheck handler is attached only after filling, so the initial
 * ticks do not reach it.
 */
using BaseLib.DbUtils;
using ModelLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ProxyService.CRMWebService;

namespace BaseLib.ListItems
{
	public class CredentialController : CheckedListController
	{
		private List<CredentialListItem> _credentialsList;

		public List<CredentialListItem> CredentialList
		{
			get { return _credentialsList; }
		}

		public CredentialController(CheckedListBox listBox, long[] enabledCredentials, bool isReadOnly)
			: base(isReadOnly)
		{
			_credentialsList = new List<CredentialListItem>();

			foreach (ModelLayer.Credential credential in CachedStorage.Instance.Credentials)
			{
				// The id is read through Value, which throws if it is null.
				var enabled = enabledCredentials.Contains(credential.CredentialId.Value);
				CredentialListItem newItem = new CredentialListItem(credential, enabled);
				_credentialsList.Add(newItem);
				listBox.Items.Add(newItem, enabled);
			}
			FinishInitialization(listBox);
		}
	}

	public class CredentialListItem : CheckedListItem
	{
		public ModelLayer.Credential AssignedCredential { get; private set; }

		public override string ToString()
		{
			return AssignedCredential.CredentialName;
		}

		public CredentialListItem(ModelLayer.Credential credential, bool isEnabled)
			: base(isEnabled, false)
		{
			AssignedCredential = credential;
		}
	}
}
