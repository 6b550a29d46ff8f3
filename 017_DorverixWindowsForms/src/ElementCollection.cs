/*
 * Keeps an ordered list of arbitrary objects plus a cursor that callers step forward and backward
 * through. The cursor can wrap around at either end when Repetition is set. It starts at -1,
 * before the first item. TryGetNext, TryGetPrev and TryGetCurrent read and move it under a lock on
 * the inner list. GoFirst and GoLast park it just outside the list, so the next step lands on the
 * first or last item. Add, Remove, Contains and CopyTo pass straight through to the inner list;
 * they take no lock and leave the cursor where it is.
 */
using System;
using System.Collections;

namespace Dorverix.Windows.Forms
{
    public class ElementCollection : CollectionBase
    {
        /// <summary>
        /// Cursor position: -1 means before the first item and Count means past the last. Adding or
        /// removing items does not move it, so after a removal it can sit beyond the list.
        /// </summary>
        private int _inx = -1;
        private bool _repetition;

        #region Method Section

        /// <summary>
        /// Exposes the raw cursor, so the value may be -1, equal to Count or above it rather than a
        /// valid index.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return _inx;
            }
        }

        /// <summary>
        /// Get set repetition status for TryGetNext() and TryGetPrev() method.
        /// </summary>
        public bool Repetition
        {
            get
            {
                return _repetition;
            }
            set
            {
                _repetition = value;
            }
        }
        
        public void Add(object item)
        {
            this.InnerList.Add(item);
        }

        public void Add(object[] items)
        {
            this.InnerList.AddRange(items);
        }

        public bool Contains(object item)
        {
            return this.InnerList.Contains(item);
        }

        public void CopyTo(object[] array)
        {
            this.InnerList.CopyTo(array);
        }

        /// <summary>
        /// Returns false instead of throwing when the item is absent. ArrayList.Remove takes out
        /// only the first equal occurrence.
        /// </summary>
        public bool Remove(object item)
        {
            if (this.InnerList.Contains(item))
            {
                this.InnerList.Remove(item);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Steps the cursor forward one place. Example with three items and the cursor at 2:
        /// without repetition it returns false and the cursor stays at 2; with repetition it moves
        /// to 0 and returns the first item. An empty list returns false with a null element.
        /// </summary>
        public virtual bool TryGetNext(out object element)
        {
            lock (this.InnerList)
            {
                if (_inx + 1 < InnerList.Count)
                {
                    _inx++;
                    element = InnerList[_inx];
                    return true;
                }
                else if (_repetition && InnerList.Count > 0)
                {
                    _inx = 0;
                    element = InnerList[_inx];
                    return true;
                }
            
                element = null;
                return false;
            }
        }

        public bool TryGetPrev(out object element)
        {
            lock (this.InnerList)
            {
                // Pulls a cursor that sits past Count back to Count, so after items were removed
                // the step below lands on the last item. On an empty list it ends at 0, and the
                // call returns false.
                if (_inx > InnerList.Count)
                {
                    _inx = InnerList.Count;
                }

                // Example with three items after GoLast (cursor 3): the first call returns the
                // item at 2. With the cursor at 0 the call wraps to the item at 2 only when
                // Repetition is set.
                if (_inx - 1 >= 0)
                {
                    _inx--;
                    element = InnerList[_inx];
                    return true;
                }
                else if (_repetition && InnerList.Count > 0)
                {
                    _inx = InnerList.Count - 1;
                    element = InnerList[_inx];
                    return true;
                }

                element = null;
                return false;
            }
        }

        public bool TryGetCurrent(out object element)
        {
            lock (this.InnerList)
            {
                // Fails both before the first step (-1) and after GoLast (Count), since neither is
                // a valid index.
                if (_inx < InnerList.Count && _inx > -1)
                {
                    element = InnerList[_inx];
                    return true;
                }

                element = null;
                return false;
            }
        }

        /// <summary>
        /// Resets to -1 so the next TryGetNext returns the first item.
        /// </summary>
        public void GoFirst()
        {
            lock (this.InnerList)
            {
                _inx = -1;
            }
        }

        /// <summary>
        /// Parks the cursor at Count so the next TryGetPrev returns the last item.
        /// </summary>
        public void GoLast()
        {
            lock (this.InnerList)
            {
                _inx = InnerList.Count;
            }
        }

        public override string ToString()
        {
            string s = "SlideElementsCollection [Size : {0}, CurrentIndex : {1}]";
            return String.Format(s, InnerList.Count, this._inx);
        }

        #endregion
    }
}
