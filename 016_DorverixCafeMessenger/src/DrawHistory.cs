/*
 * Keeps a linear undo/redo history of drawn images, with Index pointing at the current one.
 * HistoryAdd drops any entries after Index before appending, so a new drawing discards what Redo
 * could reach. Undo and Redo move Index and return the image it then points to. Every change ends
 * by raising both events, telling subscribers whether the undo and redo buttons should be enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Dorverix.CafeMessenger
{
    class DrawHistory
    {
        public event EventHandler<DrawHistoryEventArg> UndoBtnEnableCheck;
        public event EventHandler<DrawHistoryEventArg> RedoBtnEnableCheck;

        private int _index;
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        private List<Image> _historyList = new List<Image>();
        public List<Image> HistoryList
        {
            get { return _historyList; }
            set { _historyList = value; }
        }

        public DrawHistory()
        {
            // -1 marks an empty history, so the first HistoryAdd lands at index 0.
            this.Index = -1;
        }

        // 최종 이미지를 List에 입력한다.
        public void HistoryAdd(Image drawnImage)
        {
            if (this.Index != this.HistoryList.Count - 1)
            {
                // For example, with 5 images and Index 2, this removes the 2 entries at indices 3
                // and 4.
                this.HistoryList.RemoveRange(this.Index + 1, this.HistoryList.Count - (this.Index + 1));
            }

            this.HistoryList.Add(drawnImage);
            this.Index++;
            UndoRedoBtnEnableCheck();
        }

        // Undo/Redo 버튼의 Enable 상태를 결정한다.
        private void UndoRedoBtnEnableCheck()
        {
            DrawHistoryEventArg undoBtnArgs = new DrawHistoryEventArg(true);
            DrawHistoryEventArg redoBtnArgs = new DrawHistoryEventArg(true);

            // Undo stays enabled only when an earlier image exists, so Index must be at least 1.
            if (this.Index <= 0)
            {
                undoBtnArgs.BtnEnable = false;
            }
            // Redo stays enabled only when entries exist beyond Index.
            if (this.HistoryList.Count - 1 <= this.Index)
            {
                redoBtnArgs.BtnEnable = false;
            }

            if (this.UndoBtnEnableCheck != null) this.UndoBtnEnableCheck(this, undoBtnArgs);
            if (this.RedoBtnEnableCheck != null) this.RedoBtnEnableCheck(this, redoBtnArgs);
        }

        // Undo
        public Image Undo()
        {
            this.Index--;
            UndoRedoBtnEnableCheck();
            return this.HistoryList[this.Index];
        }

        // Redo
        public Image Redo()
        {
            this.Index++;
            UndoRedoBtnEnableCheck();
            return this.HistoryList[this.Index];
        }

        // List 초기화
        public void Clear()
        {
            this.Index = -1;
            // Resetting Index to -1 together with the emptied list keeps the next add at position
            // 0.
            this._historyList.Clear();
            UndoRedoBtnEnableCheck();
        }
    }

    public class DrawHistoryEventArg : EventArgs
    {
        public bool BtnEnable { get; set; }

        public DrawHistoryEventArg(bool btnEnable)
        {
            this.BtnEnable = btnEnable;
        }
    }
}
