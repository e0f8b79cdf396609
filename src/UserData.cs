/// <summary>
/// Holds server host, port, login name, password, zone and room values, all set to fixed defaults
/// by the constructor.
/// </summary>
public class UserData {
    private Main main;
    
    public string userHost;
    public int userPort;

    public string userName;
    public string userPass;
    public string userZone;
    public string userRoom;

    public UserData() {
        userHost = "203.0.113.10";
        userPort = 9933;
        userName = "SampleUser1";
        userPass = "PASSWORD_PLACEHOLDER";
        userZone = "Multiplayer";
        userRoom = "room1";  
    }
}
