/*
 * Keeps request or response handlers in a growable array with optional string keys, in insertion
 * order. Adding appends and grows the array by 64 slots when it is full. Lookups scan forward from
 * a start index for an exact or prefix key, and removal shifts later entries down one place.
 * nextObj walks entries with a cursor that reset rewinds, and getItem and getRequestItem cast
 * stored objects back to the expected handler type.
 */
using System;
using System.Linq;

namespace ZalriRix.API {
    internal class mbObjMap {

        private struct MBObjMap_t {
            public object o;
            public string key;
        }
        /// <summary>
        /// Capacity grows 64 at a time, and the array always holds one slot more than nMapSize.
        /// </summary>
        private const int nMapChunk = 64;

        private MBObjMap_t[] objMap;
        /// <summary>
        /// nPos is the nextObj cursor, nMapSize the capacity and nMapCount the number of entries in
        /// use.
        /// </summary>
        private int nPos = 0;
        private int nMapSize;
        private int nMapCount;

        /// <summary>
        /// grow runs once here, giving capacity 64 with 65 slots.
        /// </summary>
        public mbObjMap() {
            grow();
            reset();
        }

        ~mbObjMap() {
            clear();
        }

        public int addObj(mbAPIResponseHandler obj, string strKey)
        {
            if (nMapCount >= nMapSize) grow();
            objMap[nMapCount].o = obj;
            objMap[nMapCount].key = strKey;
            nMapCount++;
            return 0;
        }

        public int addObj(mbAPIRequestHandler obj, string strKey) {
            if (nMapCount >= nMapSize) grow();
            objMap[nMapCount].o = obj;
            objMap[nMapCount].key = strKey;
            nMapCount++;
            return 0;
        }

        /// <summary>
        /// Entries added without a key get "", which findObj and findNextObj never match because an
        /// empty search key returns -1.
        /// </summary>
        public int addObj(mbAPIRequestHandler obj) {
            return addObj(obj, "");
        }

        public int addObj(mbAPIResponseHandler obj) {
            return addObj(obj, "");
        }

        public int findObj(string strKey) {

            if (strKey.Length == 0)
                return -1;

            return findNextObj(strKey, 0.0);
        }

        public int findNextObj(string strKey, double nStart) {
            int nObjIndex = 0;
            int i;
            bool bFound = false;
            nObjIndex = -1;

            // nStart is a double truncated to int, e.g. 2.7 starts the scan at index 2; an empty
            // key or a negative start gives -1.
            if ((strKey.Length == 0) || (nStart < 0.0))
                return -1;

            i = (int)nStart;
            for (; (i <= nMapCount); i++) {
                if (objMap[i].key == strKey) {
                    bFound = true;
                    break;
                }
            }

            if (bFound)
                nObjIndex = i;

            return nObjIndex;
        }

        /// <summary>
        /// Returns the new count, or -1 when the index is past the end or its slot is null. Later
        /// entries move down one place, e.g. removing index 1 from [a,b,c] leaves [a,c] and returns
        /// 2.
        /// </summary>
        public int removeObj(int nIndex, bool bDestroy) {
            if (nIndex >= nMapCount || objMap[nIndex].o == null)
                return -1;

            if (bDestroy)
                objMap[nIndex].o = null;
            objMap[nIndex].key = "";

            // rearrange objMap[]
            int i = 0;
            for (i = nIndex; (i <= (nMapCount - 1)); i++) {
                objMap[i].o = objMap[i + 1].o;
                objMap[i].key = objMap[i + 1].key;

                objMap[i + 1].o = null;
                objMap[i + 1].key = "";
            }
            objMap[i].o = null;
            objMap[i].key = "";
            nMapCount--;
            return nMapCount;

        }

        public int removeObj(int nIndex) {
            return removeObj(nIndex, false);
        }

        public int findObjInSet(string strKey) {
            return findNextObjInSet(strKey, 0.0);
        }

        public int findNextObjInSet(string strKey, double nStart) {
            int nObjIndex = 0;
            bool bFound = false;
            int i;
            nObjIndex = -1;
            int nKeyLen = strKey.Length;

            if ((nKeyLen > 0) && (nStart >= 0.0)) {
                bFound = false;
                i = (int)nStart;
                for (; (i <= nMapCount); i++) {
                    if (objMap[i].key != null) {
                        // A key matches when its first strKey.Length characters equal strKey, and
                        // shorter keys are compared whole, e.g. "ab" matches "abc" and "ab" but
                        // not "a".
                        if (objMap[i].key.Substring(0,
                                                    System.Math.Min(objMap[i].key.Length, nKeyLen)) == strKey) {
                            bFound = true;
                            break;
                        }
                    }
                }

                if (bFound)
                    nObjIndex = i;
            }
            return nObjIndex;
        }

        /// <summary>
        /// Casts the stored object, so a slot holding a request handler throws
        /// InvalidCastException; getRequestItem below has the mirror-image cast.
        /// </summary>
        public mbAPIResponseHandler getItem(int nIndex) {
            mbAPIResponseHandler o = null;
            if ((nIndex >= 0) && (nIndex < nMapCount)) {
                o = (mbAPIResponseHandler)objMap[nIndex].o;
            }
            return o;
        }

        // this is used when we're returning results (requests)
        public mbAPIRequestHandler getRequestItem(int nIndex)
        {
            mbAPIRequestHandler o = null;
            if ((nIndex >= 0) && (nIndex < nMapCount))
            {
                o = (mbAPIRequestHandler)objMap[nIndex].o;
            }
            return o;
        }

        public string getItemKey(int nIndex) {
            string retVal = string.Empty;

            if ((nIndex >= 0) && (nIndex < nMapCount))
                retVal = objMap[nIndex].key;
            return retVal;
        }

        public void reset() {
            nPos = 0;
        }

        /// <summary>
        /// Returns the object at the cursor and advances it by one; reset returns the cursor to
        /// index 0.
        /// </summary>
        public object nextObj() {
            object retVal = null;

            retVal = objMap[nPos].o;
            nPos++;

            return retVal;
        }

        /// <summary>
        /// Empties every entry but keeps the capacity and the nextObj cursor.
        /// </summary>
        public void clear() {
            int i = 0;
            for (i = 0; i <= (nMapCount - 1); i++) {
                objMap[i].o = null;
                objMap[i].key = "";
            }
            nMapCount = 0;
        }


        /// <summary>
        /// Copies the existing entries into a new array of nMapSize + 1 slots, e.g. the second grow
        /// gives 129 slots and copies the 65 already held.
        /// </summary>
        private void grow() {

            nMapSize += nMapChunk;

            MBObjMap_t[] objMapNext = new MBObjMap_t[nMapSize + 1];
            if (objMap != null)
                Array.Copy(objMap, objMapNext, System.Math.Min(objMap.Length, objMapNext.Length));
            objMap = objMapNext;
            objMapNext = null;
        }
    }
}
