/*
 * Wraps one sqlite-net connection to the device database and offers typed read, save and delete
 * methods for each model table. The constructor creates every table the app uses. Each method then
 * runs under one static lock shared by all instances, so calls from different threads or different
 * ScoutDatabase objects reach the connection one at a time. Reads copy rows into lists before the
 * lock is released. Saves choose update or insert from the item's ID, and deletes remove a row by
 * primary key.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TellaRa.Models;
using Xamarin.Forms;

namespace TellaRa
{
    public class ScoutDatabase
    {
        /// <summary>
        /// Static so that every instance serializes against the others, not just against itself;
        /// any new method that touches the connection should take this same lock.
        /// </summary>
        static object locker = new object();

        /// <summary>
        /// Obtained once from the platform ISQLite service in the constructor and reused by every
        /// method.
        /// </summary>
        SQLiteConnection database;

        public ScoutDatabase()
        {
            // CreateTable creates each table only if it does not yet exist and keeps stored rows,
            // so building this object on every launch is harmless. A model type left out of this
            // list would have no table, and its queries would fail.
            database = DependencyService.Get<ISQLite>().GetConnection();
            database.CreateTable<Scout>();
            database.CreateTable<Adult>();
            database.CreateTable<Settings>();
            database.CreateTable<AdvLabels>();
            database.CreateTable<Adv>();
            database.CreateTable<PartialMB>();
            database.CreateTable<Changes>();
            database.CreateTable<Activity>();
            database.CreateTable<Permissions>();
            database.CreateTable<Members>();
			database.CreateTable<MiscLabels>();
			database.CreateTable<MBC>();
			database.CreateTable<MeritBadge>();
			database.CreateTable<MeritBadgeDetail>();
        }

		/// <summary>
		/// ToList makes the query run while the lock is held; returning the lazy query would run it
		/// later, after the lock is released. The other whole-table readers below follow the same
		/// pattern.
		/// </summary>
		public IEnumerable<Scout> GetScouts()
        {

            lock (locker)
            {
                return database.Table<Scout>().Select(i => i).ToList();
            }
        }
		public IEnumerable<Adult> GetAdults()
        {

            lock (locker)
            {
                return database.Table<Adult>().Select(i => i).ToList();
            }
        }

		public IEnumerable<MBC> GetMBCs()
		{

			lock (locker)
			{
				return database.Table<MBC>().Select(i => i).ToList();
			}
		}

        public IEnumerable<Members> GetMembers()
        {

            lock (locker)
            {
                return database.Table<Members>().Select(i => i).ToList();
            }
        }

        public IEnumerable<Activity> GetActivities()
        {

            lock (locker)
            {
                return database.Table<Activity>().Select(i => i).ToList();
            }
        }

        /// <summary>
        /// The home page treats an empty result as meaning web account settings were never set up,
        /// and it reads only the first row for the last sync date.
        /// </summary>
        public IEnumerable<Settings> GetSettings()
        {

            lock (locker)
            {
                return database.Table<Settings>().Select(i => i).ToList();
            }
        }

        public IEnumerable<MeritBadgeDetail> GetMeritBadgeDetails()
        {

            lock (locker)
            {
                return database.Table<MeritBadgeDetail>().Select(i => i).ToList();
            }
        }

        public IEnumerable<MeritBadge> GetMeritBadges()
        {

            lock (locker)
            {
                return database.Table<MeritBadge>().Select(i => i).ToList();
            }
        }

        public IEnumerable<Permissions> GetPermissions()
        {

            lock (locker)
            {
                return database.Table<Permissions>().Select(i => i).ToList();
            }
        }

        public IEnumerable<Changes> GetChanges()
        {

            lock (locker)
            {
                return database.Table<Changes>().Select(i => i).ToList();
            }
        }


        /// <summary>
        /// Returns the first Scout whose TSIRecno equals the argument, or null when none matches.
        /// If several rows share a TSIRecno, only one of them is returned.
        /// </summary>
        public Scout GetScout(string TSIRecno)
        {
            lock (locker)
            {
                return database.Table<Scout>().FirstOrDefault(x => x.TSIRecno == TSIRecno);
            }
        }
		/// <summary>
		/// Same lookup as GetScout, but on the Adv table: one record or null per TSIRecno.
		/// </summary>
		public Adv GetAdv(string TSIRecno)
		{
			lock (locker)
			{
				return database.Table<Adv>().FirstOrDefault(x => x.TSIRecno == TSIRecno);
			}
		}

        /// <summary>
        /// Unlike GetScout, this keeps every match. A scout with three partial badges yields a list
        /// of three, and an unknown TSIRecno yields an empty list rather than null.
        /// </summary>
        public List<PartialMB> GetPartials(string TSIRecno)
        {
            lock (locker)
            {
				return database.Table<PartialMB>().Where(x => x.TSIRecno == TSIRecno).ToList();
            }
        }

		/// <summary>
		/// This overload has no filter and returns every PartialMB row.
		/// </summary>
		public List<PartialMB> GetPartials()
		{
			lock (locker)
			{
				return database.Table<PartialMB>().ToList();
			}
		}
		/// <summary>
		/// Reads only the first row, treating AdvLabels as a one-row table; returns null when the
		/// table is empty.
		/// </summary>
		public AdvLabels GetAdvLabels()
		{
			lock (locker)
			{
				return database.Table<AdvLabels>().FirstOrDefault();
			}
		}

		/// <summary>
		/// Same one-row read as GetAdvLabels, but for MiscLabels; returns null when the table is
		/// empty.
		/// </summary>
		public MiscLabels GetMiscLabels()
		{
			lock (locker)
			{
				return database.Table<MiscLabels>().FirstOrDefault();
			}
		}

        /// <summary>
        /// An ID of 0 marks an unsaved item and leads to Insert; any other ID leads to Update, so
        /// an item with ID 7 rewrites row 7 and returns 7. After Insert, the value returned is
        /// whatever ID the item holds once Insert has run. The affected-row count from either call
        /// is discarded. Update changes nothing when no row has that ID, so a nonzero ID never
        /// creates a record. Every SaveItem overload below follows this same rule.
        /// </summary>
        public int SaveItem(Adult item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(MBC item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(Members item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        /// <summary>
        /// Same choice as the other overloads, written without an else branch.
        /// </summary>
        public int SaveItem(Activity item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }

                database.Insert(item);
                return item.ID;

            }
        }

        public int SaveItem(Permissions item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(MeritBadgeDetail item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(MeritBadge item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(PartialMB item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(Scout item)
        {
            lock (locker)
            {
                    if (item.ID != 0)
                    {
                        database.Update(item);
                        return item.ID;
                    }
                    else
                    {
                        database.Insert(item);
                        return item.ID;
                    }
            }
        }

        /// <summary>
        /// Saving a Settings item with ID 0 adds another row, while readers such as the home page's
        /// GetSyncDate only look at the first row.
        /// </summary>
        public int SaveItem(Settings item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(Changes item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

        public int SaveItem(AdvLabels item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

		public int SaveItem(MiscLabels item)
		{
			lock (locker)
			{
				if (item.ID != 0)
				{
					database.Update(item);
					return item.ID;
				}
				else
				{
					database.Insert(item);
					return item.ID;
				}
			}
		}

        public int SaveItem(Adv item)
        {
            lock (locker)
            {
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    database.Insert(item);
                    return item.ID;
                }
            }
        }

		/// <summary>
		/// Despite its general name, this deletes from the Scout table only. It returns the number
		/// of rows removed, which is 0 when no Scout has that primary key.
		/// </summary>
		public int DeleteItem(int id) 
        {
            lock (locker)
            {
                return database.Delete<Scout>(id);
            }
        }

        /// <summary>
        /// Removes one Changes row by primary key and returns how many rows were removed.
        /// </summary>
        public int DeleteChange(int id)
        {
            lock (locker)
            {
                return database.Delete<Changes>(id);
            }
        }

        /// <summary>
        /// Removes one Activity row by primary key and returns how many rows were removed, 0 when
        /// the ID is not stored.
        /// </summary>
        public int DeleteActivity(int id)
        {
            lock (locker)
            {
                return database.Delete<Activity>(id);
            }
        }
    }
}
