greeting = "Hello from the project"
