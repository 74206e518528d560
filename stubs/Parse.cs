// Stand-in for the Parse SDK and its backend at once: saved objects are kept in this program's
// memory with their createdAt, and queries filter and order them for real. Each save prints one
// line, as a backend's log. Query replies run their continuations on another thread, as the SDK's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse {

	public class ParseException : Exception {
		public ParseException(string message) : base(message) {
		}
	}

	public class ParseObject {
		static readonly List<ParseObject> saved = new List<ParseObject>();
		static DateTime lastCreated;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		public readonly string ClassName;
		public DateTime createdAt;

		public ParseObject(string className) {
			ClassName = className;
		}

		public object this[string key] {
			get { return key == "createdAt" ? createdAt : fields.GetValueOrDefault(key); }
			set { fields[key] = value; }
		}

		public T Get<T>(string key) {
			return (T)this[key];
		}

		/// <summary>Stores the object at once; createdAt rises with every save.</summary>
		public Task SaveAsync() {
			lock (saved) {
				createdAt = DateTime.UtcNow > lastCreated ? DateTime.UtcNow : lastCreated.AddTicks(1);
				lastCreated = createdAt;
				saved.Add(this);
			}
			Console.WriteLine("backend: saved " + ClassName + " " + string.Join(" ", fields.Select(f => f.Key + "=" + Show(f.Value))));
			return Task.CompletedTask;
		}

		static string Show(object value) {
			return value is IEnumerable list && !(value is string) ? "[" + string.Join(",", list.Cast<object>()) + "]" : Convert.ToString(value);
		}

		public static ParseQuery<ParseObject> GetQuery(string className) {
			return new ParseQuery<ParseObject>(className);
		}

		/// <summary>Empties the backend.</summary>
		public static void Clear() {
			lock (saved) saved.Clear();
		}

		internal static List<ParseObject> All(string className) {
			lock (saved) return saved.Where(o => o.ClassName == className).ToList();
		}
	}

	public class ParseQuery<T> where T : ParseObject {
		readonly string className;
		readonly List<Func<ParseObject, bool>> filters = new List<Func<ParseObject, bool>>();
		readonly List<string> order = new List<string>();

		public ParseQuery(string className) {
			this.className = className;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value) {
			filters.Add(o => Equals(o[key], value));
			return this;
		}

		public ParseQuery<T> WhereNotEqualTo(string key, object value) {
			filters.Add(o => !Equals(o[key], value));
			return this;
		}

		public ParseQuery<T> OrderByDescending(string key) {
			order.Clear();
			order.Add(key);
			return this;
		}

		public ParseQuery<T> ThenByDescending(string key) {
			order.Add(key);
			return this;
		}

		/// <summary>The first match; faults with a ParseException when nothing matches.</summary>
		public Task<T> FirstAsync() {
			return Task.Run(() => {
				var found = ParseObject.All(className).Where(o => filters.All(f => f(o)));
				if (order.Count > 0) {
					var sorted = found.OrderByDescending(o => o[order[0]]);
					foreach (var key in order.Skip(1)) sorted = sorted.ThenByDescending(o => o[key]);
					found = sorted;
				}
				var first = found.FirstOrDefault();
				if (first == null) throw new ParseException("no results found for query");
				return (T)first;
			});
		}
	}
}
