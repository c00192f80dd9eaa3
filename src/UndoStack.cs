/*
 * Keeps a last-in-first-out stack of revert actions. Push, Undo and Clear each raise UndoEnabled
 * after the count changes, but Undo or Clear on an empty stack raise nothing, so listeners read
 * Count to learn whether undo is possible.
 */
using System;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
	public enum UndoStackEventType
	{
		UndoEnabled,
	}

	public class UndoStackEventArgs : EventArgs
	{
		private UndoStackEventType m_eventType;

		public UndoStackEventArgs(UndoStackEventType eventType)
		{
			m_eventType = eventType;
		}
		public UndoStackEventType EventType
		{
			get { return m_eventType; }
		}
	}

	public delegate void UndoStackEventHandler(object sender, UndoStackEventArgs e);

	/// <summary>
	/// Each change pushes the action that reverts it. UndoEnabled is raised whenever the count
	/// changes, so listeners can re-read whether undo is possible.
	/// </summary>
	public class UndoStack
	{
		private Stack<Action> m_actions = new Stack<Action>();

		public event UndoStackEventHandler SendUndoStackEvent;

		public int Count
		{
			get { return m_actions.Count; }
		}
		public void Push(Action undo)
		{
			m_actions.Push(undo);
			OnUndoEnabled();
		}
		public void Undo()
		{
			if (m_actions.Count == 0) return;
			// The action is popped before it runs, so if it throws it is already gone from the
			// stack and no UndoEnabled is raised.
			Action undo = m_actions.Pop();
			undo();
			OnUndoEnabled();
		}
		public void Clear()
		{
			if (m_actions.Count == 0) return;
			m_actions.Clear();
			OnUndoEnabled();
		}
		private void OnUndoEnabled()
		{
			// The handler is copied first, so an unsubscribe between the null check and the call
			// cannot leave it null.
			UndoStackEventHandler handler = SendUndoStackEvent;
			if (handler != null) handler(this, new UndoStackEventArgs(UndoStackEventType.UndoEnabled));
		}
	}
}
