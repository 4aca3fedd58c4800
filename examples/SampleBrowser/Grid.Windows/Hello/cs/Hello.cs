// The example sample: writes hello.txt in the folder it runs in.
class Hello
{
	static void Main()
	{
		System.IO.File.WriteAllText("hello.txt", "Hello from the sample\n");
	}
}
