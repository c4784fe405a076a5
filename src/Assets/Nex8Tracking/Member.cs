/*
 * Builds a member profile as a JSON object through Member.Builder, mapping sex, age bracket, birth
 * value, occupation, residence and account id to short keys. Unset enum and integer fields keep
 * defaults, and those defaults decide whether their keys are written.
 */
using Nex8Tracking.Internal.Serialize;

namespace Nex8Tracking {

	public sealed class Member : JsonObject {

		private Member (Member.Builder builder) {
			// Sex is always written. A builder that never calls SetSex holds the enum default 0,
			// which matches neither Male (1) nor Female (2), so "sx":0 is sent.
			Put ("sx", (int)builder.Sex);
			// Generation's default 0 is also no named bracket, but here it suppresses the "gn"
			// key. SetGeneration(Generation.Thirties) writes "gn":30.
			if (builder.Generation != 0) {
				Put ("gn", (int)builder.Generation);
			}
			// int.MinValue means no birth value, so the "bt" key is left out.
			if (builder.BirthTime != int.MinValue) {
				Put ("bt", builder.BirthTime);
			}
			Put ("oc", builder.Occupation);
			Put ("pf", builder.Residence);
			Put ("ac", builder.AccountId);
		}

		public class Builder {
			private Member.Sex sex;
			private Member.Generation generation;
			private int birthTime = int.MinValue;
			private string occupation = string.Empty;
			private string residence = string.Empty;
			private string accountId = string.Empty;

			public Builder () {
			}

			public Member.Builder SetSex (Member.Sex sex) {
				this.sex = sex;
				return this;
			}

			public Member.Builder SetGeneration (Member.Generation generation) {
				this.generation = generation;
				return this;
			}

			public Member.Builder SetBirthTime (int birthTime) {
				this.birthTime = birthTime;
				return this;
			}

			public Member.Builder SetOccupation (string occupation) {
				this.occupation = occupation;
				return this;
			}

			public Member.Builder SetResidence (string residence) {
				this.residence = residence;
				return this;
			}

			public Member.Builder SetAccountId (string accountId) {
				this.accountId = accountId;
				return this;
			}

			public Member Build () {
				return new Member (this);
			}

			internal Member.Sex Sex { get { return sex; } }
			internal Member.Generation Generation { get { return generation; } }
			internal int BirthTime { get { return birthTime; } }
			internal string Occupation { get { return occupation; } }
			internal string Residence { get { return residence; } }
			internal string AccountId { get { return accountId; } }
		}

		public enum Generation : int {
			Tenth = 10,
			Twenties = 20,
			Thirties = 30,
			Forties = 40,
			Fifties = 50,
			Sixties = 60,
			SeventiesOver = 70,
		}

		public enum Sex : int {
			Male = 1,
			Female = 2,
		}
	}
}
