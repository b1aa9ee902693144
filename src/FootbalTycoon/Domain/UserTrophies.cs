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
            var trophies = new UserTrophies();

            return trophies;
        }

        /// <summary>
        /// Remembers the trophy so RemoveLastTrophe can undo this one add; saves immediately.
        /// </summary>
        public void AddTrophy(Trophy trophy)
        {
            _lastTrophy = new Trophy();
            _lastTrophy=trophy;
            Trophies.Add(trophy);
            Save(StorageType.Documents);
        }

	    /// <summary>
	    /// Makes the last add permanent by forgetting which trophy it was.
	    /// </summary>
	    public void ClearLastTrophe()
	    {
		    _lastTrophy = null;
	    }
	    
        /// <summary>
        /// Does nothing unless a trophy was added since the last clear; undoes at most once.
        /// </summary>
        public void RemoveLastTrophe()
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
