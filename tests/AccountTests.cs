/*
 * Runs the account windows against a BackendServer on loopback. The constructor picks a free port
 * by binding a TcpListener to port 0, seeds one stored row, sends Console output into a
 * StringWriter, and wires the warning box, the connectivity manager's field lists and four
 * windows. Each test chooses a start window with Start, types into fields looked up by label, then
 * uses Press, which waits for the request to finish before it checks the server rows, the warning
 * text, the static UserProfile and which window is active. Dispose stops the server and gives the
 * console back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The account scene as the app joins it, against the backend stand-in on a free loopback port.</summary>
public class AccountTests : SceneTest, IDisposable
{
    readonly BackendServer server;
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();
    readonly Dictionary<string, InputField> fields = new Dictionary<string, InputField>();
    readonly Dictionary<string, MenuWindow> windows = new Dictionary<string, MenuWindow>();
    Text warning, profileName;

    public AccountTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new BackendServer(port);
        Task.Run(server.Run);
        // With one row seeded, the next insert gets id "2", because insertData numbers rows as
        // rows.Count + 1.
        server.rows.Add(new Dictionary<string, string> { ["id"] = "1", ["name"] = "Ana", ["email"] = "ana@mail.com", ["password"] = "segredo" });
        // Captured so the login tests can read the failure message and check that the password is
        // never printed.
        Console.SetOut(log);

        var warnings = Add<WarningManager>("WarningManager");
        warnings.warningBoxAnimation = Add<Animator>("Box", warnings.gameObject);
        warning = warnings.warningTextBox = Add<Text>("Text", warnings.warningBoxAnimation.gameObject);
        var connection = Add<ConnectivityInterfaceManager>("Connectivity");
        // The server matches only the end of the path, so the extra /app segment still reaches
        // /app/scripts/getData.php and the other scripts.
        connection.FTPAdress = $"http://127.0.0.1:{port}/app";
        connection.accessFields = new List<TypedInputField> { Field("Email", "email", true), Field("Senha", "password") };
        connection.registerFields = new List<TypedInputField> { Field("Nome", "name"), Field("Email", "email", true), Field("Senha", "password") };
        // This pair is expected in the inserted row as origem = app, although no field was typed
        // for it.
        connection.fixedRegisterInfo.Add(new FixedInputData { fieldName = "origem", value = "app" });
        connection.modifyFields = new List<TypedInputField> { Field("NovoNome", "name") };
        windows["Login"] = AddWindow<LoginMenuWindow>("Login");
        windows["Register"] = AddWindow<RegisterMenuWindow>("Register");
        windows["Profile"] = AddWindow<DefaultMenuWindow>("Profile");
        windows["Update"] = AddWindow<UpdateMenuWindow>("Update");
        profileName = Add<Text>("Name", windows["Profile"].gameObject);
        // After login this Text is expected to show the profile's name column.
        profileName.gameObject.AddComponent<GetFromUserProfile>().profileInfo = "name";
    }

    /// <summary>
    /// Creates one InputField per label on first use. Later calls wrap that same field in a new
    /// TypedInputField that has its own column and forceLower.
    /// </summary>
    TypedInputField Field(string name, string column, bool forceLower = false)
    {
        if (!fields.ContainsKey(name))
            fields[name] = Add<InputField>(name);
        return new TypedInputField { fieldName = column, field = fields[name], forceLower = forceLower };
    }

    /// <summary>
    /// Load activates the scene. Run(1.1f) steps 11 frames of 0.1 s so the menu can open its start
    /// window before typing begins.
    /// </summary>
    void Start(string label)
    {
        var menu = Add<OnlineMenuController>("Menu");
        menu.startLabel = label;
        Load();
        Run(1.1f);
    }

    void Type(string field, string text) => fields[field].text = text;

    /// <summary>
    /// RunUntil steps frames until the request reports done and fails after 10 s of wall time. The
    /// next 15 frames give the window change and the warning time to appear.
    /// </summary>
    static void Press(Action button)
    {
        button();
        RunUntil(() => ConnectivityInterfaceManager.instance.isDone);
        Run(1.5f);
    }

    bool IsOpen(string label) => windows[label].gameObject.activeSelf;

    /// <summary>
    /// Closing the listener makes GetContext throw, and Run catches that and returns, which ends
    /// its background task.
    /// </summary>
    public void Dispose()
    {
        server.Stop();
        Console.SetOut(console);
    }

    [Fact]
    public void RegisterSendsTheAccountAndOpensTheNextWindow()
    {
        Start("Register");
        Type("Nome", "Zé");
        Type("Email", "ZE@Mail.com");
        Type("Senha", "abc");

        Press(() => ((RegisterMenuWindow)windows["Register"]).ChangeWindowIfSuceeded("Login"));
        // Expects the typed email to be lowercased, the fixed origem value to be added, and id 2
        // to follow the seeded row.
        Assert.Equal(new Dictionary<string, string> { ["id"] = "2", ["name"] = "Zé", ["email"] = "ze@mail.com", ["password"] = "abc", ["origem"] = "app" }, server.rows[1]);
        Assert.Equal("Aviso: Registro bem sucedido.", warning.text);
        Assert.True(IsOpen("Login") && !IsOpen("Register"));
    }

    [Fact]
    public void RegisterRefusesAnExistingEmailAndAnEmptyRequiredField()
    {
        Start("Register");
        var register = (RegisterMenuWindow)windows["Register"];
        Type("Nome", "Outra Ana");
        Type("Email", "ana@mail.com");
        Type("Senha", "x");

        // The email matches the seeded row, so insertData answers "existe" and adds nothing.
        Press(() => register.ChangeWindowIfSuceeded("Login"));
        Assert.Equal("Aviso: Cadastro ja existe.", warning.text);
        // A name made only of a space is expected to count as empty.
        Type("Nome", " ");
        Type("Email", "nova@mail.com");
        Press(() => register.ChangeWindowIfSuceeded("Login"));
        // Warnings show one after another, so the extra 4 s let the duplicate-email warning go
        // before the required-field one is read.
        Run(4f);
        Assert.Equal("Aviso: O campo Nome é obrigatorio!, favor preencher", warning.text);
        // Neither press added a row, and the window stays on Register.
        Assert.Single(server.rows);
        Assert.True(IsOpen("Register") && !IsOpen("Login"));
    }

    [Fact]
    public void LoginFillsTheProfileAndItsTextsAndOpensTheNextWindow()
    {
        Start("Login");
        Type("Email", "Ana@Mail.com");
        Type("Senha", "segredo");

        Press(() => ((LoginMenuWindow)windows["Login"]).ChangeWindowIfSuceeded("Profile"));
        Assert.Equal("1", UserProfile.getData().userValues["id"]);
        Assert.Equal("ana@mail.com", UserProfile.getData().userValues["email"]);
        Assert.Equal("Seja bem vindo, Ana.", warning.text);
        Assert.True(IsOpen("Profile") && !IsOpen("Login"));
        Assert.Equal("Ana", profileName.text);
        Assert.DoesNotContain("segredo", log.ToString());
    }

    [Fact]
    public void LoginWithoutTheBackendReportsTheFailedRequest()
    {
        // With the listener closed, the request fails. UserProfile is static, so it is reset here
        // in case an earlier test left a login.
        server.Stop();
        UserProfile.SetData(new UserData());
        Start("Login");
        Type("Email", "ana@mail.com");

        Press(() => ((LoginMenuWindow)windows["Login"]).ChangeWindowIfSuceeded("Profile"));
        Assert.Contains("não foi possível realizar o seu pedido. Verifique a sua conexão.", log.ToString());
        Assert.True(IsOpen("Login") && !IsOpen("Profile"));
    }

    [Fact]
    public void LoginWithAnUnknownEmailWarnsAndResetsTheProfile()
    {
        // A stale name is seeded to show that a failed lookup empties the profile and does not
        // keep old values.
        UserProfile.SetData(new UserData { userValues = { ["name"] = "Antigo" } });
        Start("Login");
        Type("Email", "ninguem@mail.com");
        Type("Senha", "123");

        Press(() => ((LoginMenuWindow)windows["Login"]).ChangeWindowIfSuceeded("Profile"));
        Assert.Equal("Aviso: E-mail não encontrado em nosso banco de dados.", warning.text);
        Assert.Empty(UserProfile.getData().userValues);
        Assert.True(IsOpen("Login") && !IsOpen("Profile"));
    }

    [Fact]
    public void UpdateChangesTheRowAndOpensTheNextWindow()
    {
        // updateData finds the row by user_id, so changing row 0 depends on this id "1" being
        // sent. Any other id would give "erro".
        UserProfile.SetData(new UserData { userValues = { ["id"] = "1", ["name"] = "Ana", ["email"] = "ana@mail.com" } });
        Start("Update");
        Type("NovoNome", "Ana Maria");

        Press(() => ((UpdateMenuWindow)windows["Update"]).ChangeWindowIfSuceeded("Profile"));
        Assert.Equal("Ana Maria", server.rows[0]["name"]);
        Assert.Equal("Informações atualizadas com sucesso.", warning.text);
        Assert.True(IsOpen("Profile") && !IsOpen("Update"));
    }
}
