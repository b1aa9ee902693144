/*
 * Keeps the list of won trophies and remembers the most recently added one, so that single
 * addition can be undone. Each add and remove saves to Documents storage straight away.
 */
using System;
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;

namespace FootbalTycoon.Domain {

    [Serializable]
    public sealed class UserTrophies : UnityConfig <UserTrophies, JSonSerializationPolicy> {

        public List <Trophy> Trophies = new List<Trophy>();
        private Trophy _lastTrophy;

        public static UserTrophies CreateUserTrophies()
        {
            return new UserTrophies();
        }

        /// <summary>
        /// Remembers the trophy so RemoveLastTrophy can undo this one add; saves immediately.
        /// </summary>
        public void AddTrophy(Trophy trophy)
        {
            _lastTrophy=trophy;
            Trophies.Add(trophy);
            Save(StorageType.Documents);
        }

	    public void ClearLastTrophy()
	    {
		    _lastTrophy = null;
	    }
	    
        /// <summary>
        /// Undoes only the latest AddTrophy and only once: it then forgets the trophy, and after
        /// ClearLastTrophy it does nothing.
        /// </summary>
        public void RemoveLastTrophy()
        {
            if (_lastTrophy==null)
            {
                return;
            }
            Trophies.Remove(_lastTrophy);
            Save(StorageType.Documents);
	        _lastTrophy = null;
            
        }
    }
}
