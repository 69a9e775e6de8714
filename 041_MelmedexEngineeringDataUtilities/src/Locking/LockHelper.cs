using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Threading;
using System.Collections;

namespace Melmedex.EngineeringData.Utilities.Locking
{
	/// <summary>
	/// Helper class for taking, releasing and tracking locks on Containers
	/// </summary>
	public static class LockHelper
	{
		/// <summary>
		/// These Type strings pick out the shared containers, both for lookup and for the lock
		/// order in DataContainerRefLockComparer.
		/// </summary>
		private const string CONTAINER_TYPE_GRAPHINGCONTAINER = "ignore:Engineering Data Generated Chart Data Container";
		private const string CONTAINER_TYPE_CURVEFITCONTAINER = "ignore:Engineering Data Curve Fit Container";
		private const string CONTAINER_TYPE_FAVORITEITEMSCONTAINER = "ignore:Engineering Data Favorite Items Container";

		private static DataContainerReference _graphContainerReference;
		private static DataContainerReference _curveFitContainerReference;
		private static DataContainerReference _favoriteContainerReference;

		#region public methods

		#region container lock methods

		/// <summary>
		///  Takes a write lock on a container (can only take with a full IContext)
		/// </summary>
		/// <param name="context">RFW IContext</param>
		/// <param name="container">container on which to take a lock</param>
		/// <returns>on disposable object that when disposed releases this lock</returns>
		public static IDisposable ContainerWriteLock( IFullContext context, DataContainerReference container)
		{
			return TakeLock(context, container, LockType.Write);
		}

		/// <summary>
		///  Takes a read lock on a container (can only take with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IReadLockContainer context</param>
		/// <param name="container">container on which to take a lock</param>
		/// <returns>on disposable object that when disposed releases this lock</returns>
		public static IDisposable ContainerReadLock(IReadLockContainer context, DataContainerReference container)
		{
			return TakeLock(context, container, LockType.Read);
		}

		/// <summary>
		/// Take a Suspend lock on a container (can only take with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IReadLockContainer context</param>
		/// <param name="container">container on which to take a lock</param>
		/// <returns>on disposable object that when disposed releases this lock</returns>
		public static IDisposable SuspendContainerLock(IReadLockContainer context, DataContainerReference container)
		{
			return TakeLock(context, container, LockType.Suspend);
		}


		/// <summary>
		/// Take a lock on a container (can only take with a IReadLockContainer or IWriteLockContainer / IFullContext context)
		/// If IReadLockContainer context provided then LockType must be Read or Suspend
		/// If IFullContext context provided then LockType can be Write, Read or Suspend
		/// </summary>
		/// <param name="context">IReadLockContainer/IFullContext context</param>
		/// <param name="container">container on which to take a lock</param>
		/// <param name="lockType">Type of lock to take</param>
		/// <returns></returns>
		public static IDisposable TakeLock(IFullContext context, DataContainerReference container, LockType lockType)
		{
			return TakeLock(new ContextContainer(context), container, lockType);
		}

		/// <summary>
		/// Take a lock on a container (can only take with a IReadLockContainer or IWriteLockContainer / IFullContext context)
		/// If IReadLockContainer context provided then LockType must be Read or Suspend
		/// If IFullContext context provided then LockType can be Write, Read or Suspend
		/// </summary>
		/// <param name="context">IReadLockContainer/IFullContext context</param>
		/// <param name="container">container on which to take a lock</param>
		/// <param name="lockType">Type of lock to take</param>
		/// <returns></returns>
		public static IDisposable TakeLock(IReadLockContainer context, DataContainerReference container, LockType lockType)
		{
			// A read-only context cannot write. This check rejects Write before a ContextContainer
			// with a null IFullContext is built.
			if (lockType == LockType.Write)
			{
				throw new System.Exception("Can not take a write lock with the provided context");
			}

			return TakeLock(new ContextContainer(context), container, lockType);
		}


		/// <summary>
		///  Takes a write lock on a container and the graph or curve fit container the edit will generate new items in. (can only take with a full IContext)
		/// </summary>
		/// <param name="context">RFW IContext</param>
		/// <param name="libContainerRef">library container on which to take a lock</param>
		/// <returns>on disposable object that when disposed releases this lock</returns>
		public static IDisposable ContainerWriteLockAndGC(IFullContext context, DataContainerReference libContainerRef)
		{
			return TakeLocksOnContainerAndGC(context, libContainerRef, LockType.Write);
		}

		/// <summary>
		///  Takes a read lock on a container and the graph or curve fit container the edit will read from. (can only take with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IReadLockContainer context</param>
		/// <param name="libContainerRef">library container on which to take a lock</param>
		/// <returns>on disposable object that when disposed releases this lock</returns>
		public static IDisposable ContainerReadLockAndGC(IReadLockContainer context, DataContainerReference libContainerRef)
		{
			return TakeLocksOnContainerAndGC(context, libContainerRef, LockType.Read);
		}

		/// <summary>
		/// Take a Suspend lock on a container and the graph or curve fit container is being edited. (can only take with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IReadLockContainer context</param>
		/// <param name="libContainerRef">library container on which to take a lock</param>
		/// <returns>on disposable object that when disposed releases this lock</returns>
		public static IDisposable SuspendContainerLockAndGC(IReadLockContainer context, DataContainerReference libContainerRef)
		{
			return TakeLocksOnContainerAndGC(context, libContainerRef, LockType.Suspend);
		}



		/// <summary>
		/// Take a lock on a container and the graph or curve fit container the edit will read/write/suspend from/to. (can only take with a IReadLockContainer or IWriteLockContainer / IFullContext context)
		/// If IReadLockContainer context provided then LockType must be Read or Suspend
		/// If IFullContext context provided then LockType can be Write, Read or Suspend
		/// </summary>
		/// <param name="context">IReadLockContainer/IFullContext context</param>
		/// <param name="libContainerRef">library container on which to take a lock</param>
		/// <param name="lockType">Type of lock to take</param>
		/// <returns></returns>
		private static IDisposable TakeLocksOnContainerAndGC(IFullContext context, DataContainerReference libContainerRef, LockType lockType)
		{
			return DoTakeLocks(new ContextContainer(context), GetLockListForContainerAndGC(libContainerRef, lockType));
		}

		/// <summary>
		/// Take a lock on a container and the graph or curve fit container the edit will read/write/suspend from/to. (can only take with a IReadLockContainer or IWriteLockContainer / IFullContext context)
		/// If IReadLockContainer context provided then LockType must be Read or Suspend
		/// If IFullContext context provided then LockType can be Write, Read or Suspend
		/// </summary>
		/// <param name="context">IReadLockContainer/IFullContext context</param>
		/// <param name="libContainerRef">library container on which to take a lock</param>
		/// <param name="lockType">Type of lock to take</param>
		/// <returns></returns>
		private static IDisposable TakeLocksOnContainerAndGC(IReadLockContainer context, DataContainerReference libContainerRef, LockType lockType)
		{
			return DoTakeLocks(new ContextContainer(context), GetLockListForContainerAndGC(libContainerRef, lockType));
		}

		#endregion

		#region graphing / curve fit methods

		/// <summary>
		/// Take both a write lock on the graphing container AND the curve fit container (must be used with a IFullContext context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable GraphingAndCurveFitContainerWriteLocks(IFullContext context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(GraphContainerReference, LockType.Write));
			listLockState.Add(new LockState(CurveFitContainerReference, LockType.Write));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take both a read lock on the graphing container AND the curve fit container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable GraphingAndCurveFitContainerReadLocks(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(GraphContainerReference, LockType.Read));
			listLockState.Add(new LockState(CurveFitContainerReference, LockType.Read));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}


		/// <summary>
		/// Take suspend locks on both the graphing container AND the curve fit container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable SuspendGraphingAndCurveFitContainerLocks(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(GraphContainerReference, LockType.Suspend));
			listLockState.Add(new LockState(CurveFitContainerReference, LockType.Suspend));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take a write lock on the graphing container (must be used with a IFullContext context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable GraphingContainerWriteLock(IFullContext context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(GraphContainerReference, LockType.Write));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take a write lock on the curve fit container (must be used with a IFullContext context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable CurveFitContainerWriteLock(IFullContext context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(CurveFitContainerReference, LockType.Write));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take a write lock on the favorite container (must be used with a IFullContext context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable FavoritesContainerWriteLock(IFullContext context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(FavoriteContainerReference, LockType.Write));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}


		/// <summary>
		/// Take a read lock on the graphing container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable GraphingContainerReadLock(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(GraphContainerReference, LockType.Read));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take a read lock on the curve fit container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable CurveFitContainerReadLock(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(CurveFitContainerReference, LockType.Read));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}


		/// <summary>
		/// Take a read lock on the favorites container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable FavoritesContainerReadLock(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(FavoriteContainerReference, LockType.Read));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}


		/// <summary>
		/// Take a suspend locks on the graphing container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable SuspendGraphingContainerLock(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(GraphContainerReference, LockType.Suspend));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take a suspend locks on the curve fit container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable SuspendCurveFitContainerLock(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(CurveFitContainerReference, LockType.Suspend));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		/// <summary>
		/// Take a suspend locks on the favorites container (must be used with a IReadLockContainer context)
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <returns>IDisposable to release these locks</returns>
		public static IDisposable SuspendFavoritesContainerLock(IReadLockContainer context)
		{
			List<LockState> listLockState = new List<LockState>();
			listLockState.Add(new LockState(FavoriteContainerReference, LockType.Suspend));
			return DoTakeLocks(new ContextContainer(context), listLockState);
		}

		#endregion


		#region multi-container Lock methods

		/// <summary>
		/// Takes a lock of the same type on a variable number of containers.
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <param name="containers">containers to lock</param>
		/// <param name="uniformLockType">Type of lock to take on the containers</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable TakeLocks(IFullContext context, IEnumerable<DataContainerReference> containers, LockType uniformLockType)
		{
			return TakeLocks(new ContextContainer(context), containers, uniformLockType);
		}

		/// <summary>
		/// Takes a lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <param name="lockList">List of containers and locks</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable TakeLocks(IFullContext context, IEnumerable<LockState> lockList)
		{
			return DoTakeLocks(new ContextContainer(context), lockList);
		}

		/// <summary>
		/// Takes a lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <param name="lockList">List of containers and locks</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable TakeLocks(IReadLockContainer context, IEnumerable<LockState> lockList)
		{
			return DoTakeLocks(new ContextContainer(context), lockList);
		}


		/// <summary>
		/// Takes a suspend lock on all containers within the particular context
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable SuspendLocks(IReadLockContainer context)
		{
			// The current locks are read under _stackDictLock, but the suspend locks are taken
			// after that lock is released. Any container that is already suspended is skipped. If
			// the thread holds no locks, the empty list gives a holder that is not pushed.
			List<LockState> listOfContainersWithSuspendLocks;
			lock (_stackDictLock)
			{
				if (!LockDictContainsKey(GetStackKey(context))) //no current locks
				{
					listOfContainersWithSuspendLocks = new List<LockState>();
				}
				else
				{
					List<LockState> currentLocksHeld = GetFlatThreadLockState(GetStackKey(context));
					listOfContainersWithSuspendLocks = new List<LockState>();
					foreach (LockState formerLockInfo in currentLocksHeld)
					{
						if (formerLockInfo.LockType != LockType.Suspend)
						{
							listOfContainersWithSuspendLocks.Add(new LockState(formerLockInfo.ContainerReference, LockType.Suspend));
						}
					}
				}
			}
			// TakeLock here matches the IReadLockContainer overload, so Suspend entries are
			// accepted without a full context.
			return TakeLocks(context, listOfContainersWithSuspendLocks);
		}

		/// <summary>
		/// Takes a read lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <param name="containers">containers to lock</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable MultiContainerReadLock(IReadLockContainer context, IEnumerable<DataContainerReference> containers)
		{
			return TakeLocks(new ContextContainer(context), containers, LockType.Read);
		}

		/// <summary>
		/// Takes a read lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <param name="containers">containers to lock</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable MultiContainerReadLock(IReadLockContainer context, params DataContainerReference[] containers)
		{
			return TakeLocks(new ContextContainer(context), LockType.Read, containers);
		}

		/// <summary>
		/// Takes a suspend lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <param name="containers">containers to lock</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable MultiContainerSuspendLock(IReadLockContainer context, IEnumerable<DataContainerReference> containers)
		{
			return TakeLocks(new ContextContainer(context), containers, LockType.Suspend);
		}

		/// <summary>
		/// Takes a suspend lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <param name="containers">containers to lock</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable MultiContainerSuspendLock(IReadLockContainer context, params DataContainerReference[] containers)
		{
			return TakeLocks(new ContextContainer(context), LockType.Suspend, containers);
		}

		/// <summary>
		/// Takes a write lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IReadLockContainer</param>
		/// <param name="containers">containers to lock</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable MultiContainerWriteLock(IFullContext context, IEnumerable<DataContainerReference> containers)
		{
			return TakeLocks(new ContextContainer(context), containers, LockType.Write);
		}

		/// <summary>
		/// Takes a write lock on a variable number of containers.
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <param name="containers">containers to lock</param>
		/// <returns>an IDisposable to release the containers</returns>
		public static IDisposable MultiContainerWrteLock(IFullContext context, params DataContainerReference[] containers)
		{
			return TakeLocks(new ContextContainer(context), LockType.Write, containers);
		}

		#endregion

		#endregion

		#region private methods

		private static IDisposable TakeLock(ContextContainer context, DataContainerReference container, LockType lockType)
		{
			return DoTakeLocks(context, new LockState(container, lockType));
		}

		private static IDisposable TakeLocks(ContextContainer context, LockType uniformLockType, params DataContainerReference[] containers)
		{
			List<LockState> locksToTake = new List<LockState>();
			foreach (DataContainerReference container in containers)
			{
				locksToTake.Add(new LockState(container, uniformLockType));
			}
			return DoTakeLocks(context, locksToTake);
		}

		private static IDisposable TakeLocks(ContextContainer context, IEnumerable<DataContainerReference> containers, LockType uniformLockType)
		{
			List<LockState> locksToTake = new List<LockState>();
			foreach (DataContainerReference container in containers)
			{
				locksToTake.Add(new LockState(container, uniformLockType));
			}
			return DoTakeLocks(context, locksToTake);
		}

		/// <summary>
		/// Takes every lock in the list, or none: each acquired lock goes into the collection, and
		/// if a later lock throws, the using block disposes the locks already taken. StealContents
		/// hands ownership to the caller, so the normal exit of the using block releases nothing.
		/// </summary>
		private static IDisposable DoTakeLocks(ContextContainer context, IEnumerable<LockState> lockList)
		{
			using (DisposableCollection collection = new DisposableCollection())
			{
				List<LockState> tempLockList = new List<LockState>();
				tempLockList.AddRange(lockList);
                bool isSuspendList = false;

                // Dead containers and duplicates are dropped before validation and sorting, so
                // that the same container is never locked twice in one call.
                RemoveDuplicateAndDeadContainers(tempLockList);
                ValidateList(tempLockList, out isSuspendList);
                // Plain lists are sorted ascending (graph 1, curve fit 2, favourites 3, all others
                // 4), so every thread takes the shared containers in the same order. Suspend lists
                // are sorted in reverse, so they are taken in the opposite order from normal
                // locks.
                tempLockList.Sort(new DataContainerRefLockComparer(isSuspendList));

                foreach (LockState state in tempLockList)
				{
					collection.Add(DoTakeLocks(context, state));
				}
				return collection.StealContents();
			}
		}



		/// <summary>
		/// Compares the requested lock with the flattened state this thread already holds on the
		/// same container. It pushes a holder only when a new underlying lock is needed. Otherwise
		/// it returns a holder that is not on the stack and has no pop callback, so disposing it
		/// leaves the stack alone.
		/// </summary>
		private static IDisposable DoTakeLocks(ContextContainer context, LockState takeLockState)
		{
			List<LockState> currentLocksHeld = null;
			if (LockDictContainsKey(GetStackKey(context)))
			{
				currentLocksHeld = GetFlatThreadLockState(GetStackKey(context));
			}
			else
			{
				currentLocksHeld = new List<LockState>();
			}
			List<LockState> locksToTake = new List<LockState>();
			// This gives the innermost effective state for the container, because
			// GetFlatThreadLockState lets newer holders overwrite older ones.
			LockState currentState = GetLockStateWithSameContainerRef(takeLockState.ContainerReference, currentLocksHeld);
			if (currentState == null)
			{
				locksToTake.Add(takeLockState);
			}
			else
			{
				LockState lockRequired = DetermineRequiredLock(takeLockState, currentState);
				if (lockRequired != null)
				{
					locksToTake.Add(lockRequired);
				}
			}

			LockHolder holder = null;
			if (locksToTake.Count > 0)
			{
				// Only a holder that is pushed gets PopLockHolder. Its disposal must then come in
				// exact stack order, or PopLockHolder throws.
				holder = new LockHolder(context, locksToTake, GetStackKey(context), PopLockHolder);
                if (!LockDictContainsKey(GetStackKey(context)))
				{
					NewStack(GetStackKey(context));
				}

				GetThreadStack(GetStackKey(context)).Push(holder);
			}
			else
			{
				holder = new LockHolder(context, locksToTake, GetStackKey(context));
			}

			return holder;
		}

		private static int GetStackKey(ContextContainer context)
		{
			return GetStackKey(context.ReadLockContainer);
		}

        /// <summary>
        /// The key is always the managed thread id, and the context argument is ignored. All
        /// contexts used on one thread therefore share a single lock stack.
        /// </summary>
        private static int GetStackKey(IReadLockContainer context)
        {
            return Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// If any Suspend entry is present, every Read or Write entry throws, whatever its
        /// position, so both [Read, Suspend] and [Suspend, Read] are rejected.
        /// The flag is set whenever any Suspend entry is present,
        /// and that flag then picks the reverse sort order.
        /// </summary>
        private static void ValidateList(List<LockState> stateList, out bool isSuspendList)
		{
            isSuspendList = stateList.Any(s => s.LockType == LockType.Suspend);

            foreach(LockState state in stateList)
            {
                if(isSuspendList)
                {
                    if(state.LockType == LockType.Read || state.LockType == LockType.Write)
                    {
                        throw new System.Exception("TakeLocks can not handle combinations of Suspend lock & Write/Read lock.");
                    }
                }
            }

		}

        private static bool IsSuspendList(List<LockState> stateList)
        {
            foreach (LockState state in stateList)
            {
                if (state.LockType == LockType.Write ||
                    state.LockType == LockType.Read)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Indexes of dead entries are inserted at the front. Indexes of duplicates are added at
        /// the end, so the list is not strictly descending. A container that is listed three times
        /// adds its later index more than once.
        /// </summary>
        private static void RemoveDuplicateAndDeadContainers(List<LockState> stateList)
		{
			List<int> indexOfDupsForRemoval = new List<int>();
			for (int i = 0; i < stateList.Count; i++)
			{
				if (!stateList[i].ContainerReference.IsAlive)
				{
					indexOfDupsForRemoval.Insert(0, i);
				}
				else
				{
					for (int j = i + 1; j < stateList.Count; j++)
					{
						// == is the LockState operator as defined on that type. The thrown message
						// below shows that it treats entries for the same container with different
						// lock types as equal.
						if (stateList[j] == stateList[i])
						{
							if (stateList[j].LockType != stateList[i].LockType)
							{
								throw new InvalidOperationException("Tried to lock the same container with two different lock types.  Container : " + stateList[j].ContainerReference.Name + ", LockType 1: " + stateList[i].LockType.ToString() + ", LockType 2: " + stateList[j].LockType.ToString());
							}
							indexOfDupsForRemoval.Add(j);
						}
					}
				}
			}

			foreach (int index in indexOfDupsForRemoval.Distinct().OrderByDescending(x => x))
			{
				stateList.RemoveAt(index);
			}
		}

		/// <summary>
		/// Returns the lock to add on top of the state already held, or null when the held lock
		/// already covers the request. Write covers Read and Write. Read covers only Read, and Read
		/// to Write throws. Suspend is always added over Read or Write. Read or Write is added
		/// again over Suspend.
		/// </summary>
		private static LockState DetermineRequiredLock(LockState takeState, LockState currentState)
		{
            switch(currentState.LockType)
            {
                case LockType.Read:
                    switch(takeState.LockType)
                    {
                        case LockType.Read:
                            return null;
                        case LockType.Write:
                            throw new System.Exception("Can not change from Read to Write lock.  Should take Write lock to begin with");
                        case LockType.Suspend:
                            return takeState;
                        default:
                            throw new System.Exception("Unhandled current Read State");
                    }
                case LockType.Write:
                    switch (takeState.LockType)
                    {
                        case LockType.Read:
                            return null;
                        case LockType.Write:
                            return null;
                        case LockType.Suspend:
                            return takeState;
                        default:
                            throw new System.Exception("Unhandled current Write State");
                    }
                case LockType.Suspend:
                    switch(takeState.LockType)
                    {
                        case LockType.Read:
                            return takeState;
                        case LockType.Write:
                            return takeState;
                        case LockType.Suspend:
                            return null;
                        default:
                            throw new System.Exception("Unhandled current Suspend State");
                    }
                default:
                    throw new System.Exception("Could not determine which lock to take.  This should never happen");
            }

		}

		private static LockState GetLockStateWithSameContainerRef(DataContainerReference container, List<LockState> stateList)
		{
			foreach (LockState state in stateList)
			{
				if (state.ContainerReference == container)
				{
					return state;
				}
			}

			return null;
		}

		private static List<LockState> GetFlatThreadLockState(int threadId)
		{
			if (!LockDictContainsKey(threadId))
			{
				return new List<LockState>();
			}

			List<LockHolder> threadLockStackAsList = new List<LockHolder>(GetThreadStack(threadId).ToArray());
			return GetFlatThreadLockState(threadLockStackAsList);
		}

		/// <summary>
		/// The stack array comes in pop order (newest first), so this loop walks from oldest to
		/// newest. Later holders overwrite earlier ones for the same container. For example, Write
		/// then Suspend on container A flattens to Suspend.
		/// </summary>
		private static List<LockState> GetFlatThreadLockState(List<LockHolder> threadLockStackAsList)
		{
			List<List<LockState>> lockLockStateGroups = new List<List<LockState>>();
			for (int i = (threadLockStackAsList.Count - 1); i >= 0; i--)
			{
				lockLockStateGroups.Add(threadLockStackAsList[i].GetLockInfoList());
			}

			Dictionary<DataContainerReference, LockState> flatLockMap = new Dictionary<DataContainerReference, LockState>();
			foreach (List<LockState> stateList in lockLockStateGroups)
			{
				foreach (LockState state in stateList)
				{
					if (!flatLockMap.ContainsKey(state.ContainerReference))
					{
						flatLockMap.Add(state.ContainerReference, state);
					}
					else
					{
						flatLockMap[state.ContainerReference] = state;
					}
				}
			}

			List<LockState> returnList = new List<LockState>(flatLockMap.Values);
			// This uses the comparer with no arguments, so the order is always ascending here,
			// whatever kind of list was taken.
			returnList.Sort(new DataContainerRefLockComparer());
			return returnList;
		}

		#region private class methods

		private class DataContainerRefLockComparer : IComparer<DataContainerReference>, IComparer<KeyValuePair<DataContainerReference, LockType>>, IComparer<LockState>
		{
			/// <summary>
			/// if True then will return oposite (higher = -1, lower = 1, same = 0);
			/// </summary>
			private bool _reverseOrder = false;

			public DataContainerRefLockComparer() { }
			public DataContainerRefLockComparer(bool reverseOrder)
			{
				_reverseOrder = reverseOrder;
			}

			public int Compare(DataContainerReference x, DataContainerReference y)
			{
                if (!_reverseOrder)
                {
                    int myInt = GetContainerOrderValue(x);
                    return myInt.CompareTo(GetContainerOrderValue(y));
                }
                else
                {
                    return GetContainerOrderValue(y).CompareTo(GetContainerOrderValue(x));
                }
			}

			public int Compare(KeyValuePair<DataContainerReference, LockType> x, KeyValuePair<DataContainerReference, LockType> y)
			{
				return this.Compare(x.Key, y.Key);
			}

			public int Compare(LockState x, LockState y)
			{
				return this.Compare(x.ContainerReference, y.ContainerReference);
			}

			/// <summary>
			/// Lower values are locked first in a normal list. Containers are told apart only by
			/// their Type string. Every container that is not one of the three shared types gets 4,
			/// so their relative order after the sort is not fixed.
			/// </summary>
			private int GetContainerOrderValue(DataContainerReference container)
			{
				if(container.Type == CONTAINER_TYPE_GRAPHINGCONTAINER)
				{
					return 1;
				}
                else if(container.Type == CONTAINER_TYPE_CURVEFITCONTAINER)
                {
                    return 2;
                }
                else if (container.Type == CONTAINER_TYPE_FAVORITEITEMSCONTAINER)
                {
                    return 3;
                }
                else
				{
					return 4;
				}
			}
		}

		#endregion

		#region private properties

		/// <summary>
		/// The reference is cached in a static field and looked up again when the cached one has
		/// died. This can be null if the project has no container of this type. Callers that build
		/// a list directly from it do not check for null.
		/// </summary>
		private static DataContainerReference GraphContainerReference
		{
			get
			{
				if (_graphContainerReference == null || !_graphContainerReference.IsAlive)
				{
					_graphContainerReference = CurrentContext.AsQueryContext.Project.GetContainersByType(CONTAINER_TYPE_GRAPHINGCONTAINER).FirstOrDefault();
				}
				return _graphContainerReference;
			}
		}
		private static DataContainerReference CurveFitContainerReference
		{
			get
			{
				if (_curveFitContainerReference == null || !_curveFitContainerReference.IsAlive)
				{
                    _curveFitContainerReference = CurrentContext.AsQueryContext.Project.GetContainersByType(CONTAINER_TYPE_CURVEFITCONTAINER).FirstOrDefault();
				}
				return _curveFitContainerReference;
			}
		}

        private static DataContainerReference FavoriteContainerReference
        {
            get
            {
                if (_favoriteContainerReference == null || !_favoriteContainerReference.IsAlive)
                {
                    _favoriteContainerReference = CurrentContext.AsQueryContext.Project.GetContainersByType(CONTAINER_TYPE_FAVORITEITEMSCONTAINER).FirstOrDefault();
                }
                return _favoriteContainerReference;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// The graph and curve fit containers are added only when they exist. The library container
        /// is always added last, and the sort moves it after both shared containers, so edits that
        /// write generated data lock in the same order everywhere.
        /// </summary>
        private static List<LockState> GetLockListForContainerAndGC(DataContainerReference container, LockType lockType)
		{
			List<LockState> lockList = new List<LockState>();
			// Each getter call can look the container up again, so the reference that is checked
			// for null and the one that is added could differ if the cache is refreshed in
			// between.
			if (GraphContainerReference != null)
			{
				lockList.Add(new LockState(GraphContainerReference, lockType));
			}

			if (CurveFitContainerReference != null)
			{
				lockList.Add(new LockState(CurveFitContainerReference, lockType));
			}

			lockList.Add(new LockState(container, lockType));
			return lockList;
		}
		#endregion

		#endregion

		#region EDA LockHolder class

		internal delegate void PopEDALockHolderDelegate(LockHolder holder, int stackKey);

		internal class ContextContainer
		{
			internal readonly IFullContext IFullContext;
			internal readonly IReadLockContainer ReadLockContainer;

			internal ContextContainer(IFullContext context)
			{
				ReadLockContainer = IFullContext = context;
			}

			internal ContextContainer(IReadLockContainer context)
			{
				ReadLockContainer = context;
			}

            internal IDisposable ContainerReadLock(DataContainerReference container)
            {
                return ReadLockContainer.ContainerReadLock(container);
            }

            internal IDisposable SuspendContainerLock(DataContainerReference container)
            {
                return ReadLockContainer.SuspendContainerLock(container);
            }

            /// <summary>
            /// Throws when the context is read-only. The message says "read lock" even though a
            /// write lock is what was requested.
            /// </summary>
            internal IDisposable ContainerWriteLock(DataContainerReference container)
			{
				if (IFullContext == null)
				{
					throw new System.Exception("Can not take a read lock with the provided framework context");
				}
				return ((IWriteLockContainer)IFullContext).ContainerWriteLock(container);
			}

			/// <summary>
			/// The hash comes from the read-lock context. The stack key does not use it.
			/// </summary>
			internal int GetContextHashCode()
			{
				return ReadLockContainer.GetHashCode();
			}
		}

		#region private singleton stack management methods
		/// <summary>
		/// This guards only the dictionary operations. Each helper enters and leaves it on its own,
		/// so a sequence such as check, create and push is not atomic as a whole. Monitor is
		/// re-entrant, so the nested calls inside SuspendLocks still work.
		/// </summary>
		private static readonly object _stackDictLock = new object();

		private static Dictionary<int, Stack<LockHolder>> _lockStackDict = new Dictionary<int, Stack<LockHolder>>();

		private static bool LockDictContainsKey(int thread)
		{
			bool lockTaken = false;
			bool boolToReturn;
			try
			{
				Monitor.Enter(_stackDictLock, ref lockTaken);
				boolToReturn = _lockStackDict.ContainsKey(thread);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_stackDictLock);
				}
			}
			return boolToReturn;
		}

		private static void NewStack(int thread)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(_stackDictLock, ref lockTaken);
				_lockStackDict.Add(thread, new Stack<LockHolder>());
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_stackDictLock);
				}
			}
		}

		private static void RemoveStack(int thread)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(_stackDictLock, ref lockTaken);
				_lockStackDict.Remove(thread);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_stackDictLock);
				}
			}
		}

		private static Stack<LockHolder> GetThreadStack(int thread)
		{
			bool lockTaken = false;
			Stack<LockHolder> stackToReturn;
			try
			{
				Monitor.Enter(_stackDictLock, ref lockTaken);
				stackToReturn = _lockStackDict[thread];
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(_stackDictLock);
				}
			}
			return stackToReturn;
		}

        /// <summary>
        /// Called when a pushed holder is disposed. It pops the top holder and throws if that is
        /// not the caller, which enforces nested (LIFO) release. The thread's entry is removed once
        /// its stack is empty, so LockDictContainsKey then reports no locks.
        /// </summary>
        private static void PopLockHolder(LockHolder holder, int threadId)
        {
            LockHolder holderInStack = null;

            if (!LockDictContainsKey(threadId))
            {
                throw new System.Exception("No stack found for thread id : " + threadId);
            }

            Stack<LockHolder> holderStack = GetThreadStack(threadId);
            // The top holder is checked before it is popped, so a mismatched holder stays on the
            // stack when the exception is thrown.
            holderInStack = holderStack.Peek();

            if (holderInStack != holder)
            {
                throw new System.Exception("Expected poped LockHolder to be the same LockHolder as the one that requested the pop");
            }
            holderStack.Pop();

            if (holderStack.Count == 0)
            {
                RemoveStack(threadId);
            }
        }
		#endregion

		#endregion
	}
}
