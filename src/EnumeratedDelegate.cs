// Une fonction par valeur de l'enum, dans l'ordre de l'enum : on change la fonction courante par son nom
public class EnumeratedDelegate<TEnum, TDelegate> {
	public TDelegate[] functions;
	public TDelegate CurrentFunction;

	public EnumeratedDelegate(TDelegate[] functions){
		this.functions = functions;
		CurrentFunction = functions[0];
	}

	public void SetFunctionByName(string name){
		object value = System.Enum.Parse(typeof(TEnum), name);
		CurrentFunction = functions[System.Array.IndexOf(System.Enum.GetValues(typeof(TEnum)), value)];
	}
}
