/*
 * Keeps shapes in draw order, with index 0 at the back and the last item at the front. Add links
 * each added ShapeBase back to this collection through its Collection property. SendToBack and
 * BringToFront reorder by removing and reinserting, and GetShapeAtPoint hit-tests from front to
 * back so the topmost shape wins. Items that are not ShapeBase are stored but skipped by hit
 * testing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Dorverix.Windows.Forms.VisualShape
{
    /// <summary>
    /// 描画図形コレクションクラス
    /// </summary>
    public class ShapeCollection : CollectionBase
    {
        #region Method

        /// <summary>
        /// 図形追加
        /// </summary>
        /// <param name="value">図形</param>
        /// <returns></returns>
        public int Add(IShape value)
        {
            int ret = this.List.Add(value);
            // Only a successful add, with an index other than -1, sets the back-link; a
            // non-ShapeBase item is stored without one.
            if (ret != -1)
            {
                // 図形側にコレクションを設定
                ShapeBase shape = value as ShapeBase;
                if (shape != null)
                {
                    shape.Collection = this;
                }
            }
            return ret;
        }

        /// <summary>
        /// 図形削除
        /// </summary>
        /// <param name="value">図形</param>
        public void Remove(IShape value)
        {
            this.List.Remove(value);
        }
        
         /// <summary>
        /// 図形が含まれているか
        /// </summary>
        /// <param name="value">図形</param>
        /// <returns>true:含まれている false:含まれていない</returns>
        public bool Contains(IShape value)
        {
            return this.List.Contains(value);
        }

        /// <summary>
        /// 前面にある図形を全て一番背面に送る
        /// </summary>
        /// <param name="value">図形</param>
        public void SendToBack(IShape value)
        {
            // The Contains check makes an unknown shape a no-op. Remove followed by Insert at 0
            // shifts every other shape up by one.
            if (this.List.Contains(value))
            {
                this.List.Remove(value);
                this.List.Insert(0, value);
            }
        }


        /// <summary>
        /// 背面にある図形を全て一番前面に送る
        /// </summary>
        /// <param name="value">図形</param>
        public void BringToFront(IShape value)
        {
            // Re-adding at the end makes the shape the last item, which is the first one
            // GetShapeAtPoint tests.
            if (this.List.Contains(value))
            {
                this.List.Remove(value);
                this.List.Add(value);
            }
        }


        /// <summary>
        /// 指定した場所にある図形を返す
        /// </summary>
        /// <param name="point">場所</param>
        /// <param name="cursor">カーソル</param>
        /// <param name="handleType">ハンドル種類</param>
        /// <returns>null:指定した場所に図形は存在しない</returns>
        public IShape GetShapeAtPoint(Point point, out Cursor cursor, out ShapeHandleType handleType)
        {
            IShape ret = null;
            cursor = Cursors.Default;
            handleType = ShapeHandleType.Unknown;

            // i runs from Count down to 1 and indexes i - 1, so the last, frontmost item is tested
            // first; an empty collection returns null with the defaults above.
            for (int i = this.Count; i > 0; i--)
            {
                // 後から描かれたものを優先的に返すようにするため
                // 前面から探していく
                ShapeBase shape = this.List[i - 1] as ShapeBase;
                if (shape != null)
                {
                    // Each tested shape overwrites cursor and handleType, so after a miss on every
                    // shape they hold the outputs of the backmost ShapeBase, not the defaults.
                    if (shape.Contains(point, out cursor, out handleType))
                    {
                        ret = shape;
                        // Stopping here keeps the cursor and handle type reported by the hit
                        // shape.
                        break;
                    }
                }
            }
            return ret;
        }


        #endregion
        /// <summary>
        /// IndexOf(IShape)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(IShape value)
        {
            // 現在リストに設定されている値の全体的な序数位置を返します 
            return List.IndexOf(value);
        }

    }
}
