using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Connector end that copies a drawn line into its own LineRenderer and tints it with its colour.
/// </summary>
public class ConnectorSystem : MonoBehaviour
{
    private ConnectingControl control;
    private LineRenderer line;

    private ConnectorType type;
    public ConnectorType connectorType { get => type; set => type = value; }

    [SerializeField] private Image connectorImage;
    private Color color;
    /// <summary>
    /// Setting the colour also recolours the image, so connectorImage must be assigned.
    /// </summary>
    public Color connectorColor { get => color; set { color = value; connectorImage.color = value; } }

    // Start is called before the first frame update
    private void Start()
    {
        // Connect uses this renderer, so it must not run before Start.
        line = GetComponent<LineRenderer>();
        line.enabled = false;
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void SetConnector(ConnectingControl control, ConnectorType type, Color color)
    {
        this.control = control;
        this.type = type;
        this.connectorImage.color = color;
        this.color = color;
    }

    public void Connect(LineRenderer line) // Lineas pasadas por parametros 
    {        
        // Materiales referentes a las lineas que quiero pasar
        this.line.startWidth = line.startWidth;
        this.line.enabled = true;

        // Obtenido por Material, puntos, renderizado abilitado correspondiente a las lineas

        int count = line.positionCount;
        this.line.positionCount = count;
        for(int i = 0; i < count; i++)
        {
            this.line.SetPosition(i, line.GetPosition(i));
        }
        // Se modifica el render del material para cambiar de color
        this.line.material.color = color; // Le paso el color correspodiente
    }


}
