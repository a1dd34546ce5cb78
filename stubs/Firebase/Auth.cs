// Stand-in for the Firebase sign-in SDK: enemy.cs imports Firebase.Auth and calls nothing in it,
// so this file only declares the namespace.
namespace Firebase.Auth
{
}
