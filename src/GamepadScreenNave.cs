/*
 * Lets a gamepad move a highlight over a grid of UI controls arranged in Columns and activate the
 * selected one. Each frame Update paints the current Selection red, reads the D-pad to move
 * between rows and columns, and clicks the selection on AButton. Every move first restores the
 * outgoing control to the colour recorded in Start, so only one control stays red. Both indices
 * wrap around at the ends.
 */
using UnityEngine;

public class GamepadScreenNave : JabJect
{
	public Column[] Columns;

    private const string SelectButton= "AButton";
	/// <summary>
	/// This is the colour of the first selected control, read in Start and reused as the
	/// unhighlighted colour for every control.
	/// </summary>
	private Color m_previousItemsColour;
	
	public int m_selectedColumn = 0;
	public int m_selectedRow = 0;


	[System.Serializable]
	public class Column
	{
		public Control[] Elements;
		
		[System.Serializable]
		public class Control
		{
			public tk2dSprite UIElement;
			public JabUIObj UIObject;
			public tk2dBaseSprite Base;
			
			/// <summary>
			/// UIObject is looked up from UIElement on the first click and then cached.
			/// </summary>
			public void Clicked()
			{
				if( UIObject == null)
				{
					UIObject = UIElement.GetComponent<JabUIObj>();
				}
				
				UIObject.Clicked();
			}
			
			/// <summary>
			/// Base is found on first access, preferring UIObject's sprite over UIElement's, and is
			/// cached for later gets and sets.
			/// </summary>
			public Color Colour
			{ 
				get
				{
					if( Base == null)
					{
						if (UIObject != null)
						{
							Base = UIObject.GetComponent<tk2dBaseSprite>();
						}
						else if (UIElement != null)
						{
							Base = UIElement.GetComponent<tk2dBaseSprite>();
						}
					}
					
					return Base.color;
				}
				
				set
				{
					if (Base == null)
					{
						if (UIObject != null)
						{
							Base = UIObject.GetComponent<tk2dBaseSprite>();
						}
						else if (UIElement != null)
						{
							Base = UIElement.GetComponent<tk2dBaseSprite>();
						}
					}
					
					Base.color = value;
				}
			}
		}
	}
	
	public void Update()
	{			
		Selection.Colour = Color.red;
		
		if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.DPadDown))
        {
			NextRowItem();
        }
        if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.DPadUp))
        {
            PreviousRowItem();
        }
        if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.DPadRight))
        {
			NextColumn();
		}
		
        if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(JabInput.DPadLeft))
        {
            PreviousColumn();
        }
		
		if (JabSingleton<JabInput>.Instance.GetJoyPadButtonDown(SelectButton))
        {
            Selection.Clicked();
        }
	}
	
	private Column.Control Selection
	{
		get
		{
			// Both indices must be in range; the move methods keep them wrapped.
			return Columns[m_selectedColumn].Elements[ m_selectedRow ]; 
		}
	}
	
	private Column GetSelectedColumn()
	{
		return Columns[m_selectedColumn]; 
	}
	
	private void PreviousColumn()
	{
		Selection.Colour = m_previousItemsColour;
		
		m_selectedColumn--;
		
		// Moving left from column 0, or into a column with no elements, jumps to the last column.
		// For example, moving left from column 2 into an empty column 1 lands on the last column,
		// not on column 0.
		if( m_selectedColumn < 0 || Columns[ m_selectedColumn ].Elements.Length == 0)
		{
			m_selectedColumn = Columns.Length - 1;
		}
		
		// Any column change resets the row to 0, so a shorter column cannot leave the row index
		// past its end.
		m_selectedRow = 0;
	}
	
	private void NextColumn()
	{
		Selection.Colour = m_previousItemsColour;
		
		m_selectedColumn++;
		
		if( m_selectedColumn >= Columns.Length || Columns[ m_selectedColumn ].Elements.Length == 0)
		{
			m_selectedColumn = 0;	
		}
		
		m_selectedRow = 0;
	}
	
	private void NextRowItem()
	{
		Selection.Colour = m_previousItemsColour;
		
		m_selectedRow++;
			
		// From the last row, for example row 2 of three, DPadDown wraps to row 0.
		if( m_selectedRow >= GetSelectedColumn().Elements.Length)
		{
			m_selectedRow = 0;
		}	
	}
	
	private void PreviousRowItem()
	{
		Selection.Colour = m_previousItemsColour;
		
		m_selectedRow--;
		
		if ( m_selectedRow < 0)
		{
			m_selectedRow = GetSelectedColumn().Elements.Length - 1;
		}
	}
	
	private void Start()
	{
		m_previousItemsColour = Selection.Colour;
	}
}
