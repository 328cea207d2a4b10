namespace PrileDex.Transmute.Sync {
	using System;
	using System.Collections.Generic;

	using PrileDex.Transmute.Bookmarks.Porting;

	/// <summary>
	/// A profile: the activities run in order. Stored with XmlSerializer.
	/// </summary>
	[Serializable]
	public class TransmuteProfile {
		public TransmuteProfile() {
		}

		public TransmuteProfile(List<Activity> activities) {
			Activities = activities;
		}

		public List<Activity> Activities { get; set; }
	}
}
