/*
 * Two serializable data holders: CoinRow groups coin objects under a row number, and Column groups
 * cell and bug objects under a column number.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CoinRow {
	public int rowNo;
	public List<GameObject> bugCoins = new List<GameObject>();
	public CoinRow(int rowNoDef, List<GameObject> bugCoinsDef) {
		bugCoins        = new List<GameObject>();
		rowNo           = rowNoDef;
		// This replaces the list created just above, so the row keeps a reference to the caller's
		// own list, and a null argument leaves the field null.
		bugCoins        = bugCoinsDef;
	}
}
[System.Serializable]
public class Column {
	public int columnNo;
	public List<GameObject> bugCells = new List<GameObject>();
	public List<GameObject> bugs = new List<GameObject>();
	public Column(int columnNoDef, List<GameObject> bugCellsDef, List<GameObject> bugsDef) {
		bugCells       = new List<GameObject>();
		bugs           = new List<GameObject>();
		columnNo       = columnNoDef;
		// As with CoinRow, both fields end up referencing the lists passed in, and the fresh lists
		// are discarded.
		bugCells       = bugCellsDef;
		bugs           = bugsDef;
	}
}
